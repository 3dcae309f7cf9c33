// Host glue for Mono's WCF, which leaves an ambient transaction that never ends (a TransactionScope
// opened by its channel listener) on the thread that opens a service host: the requests run after it on
// that thread would put their SQL in that transaction, never committed. This module clears it.
using System.Transactions;
using System.Web;

namespace MonoHosting
{
    public class AmbientTransactionReset : IHttpModule
    {
        public void Init(HttpApplication application) => application.EndRequest += (sender, e) => Transaction.Current = null;

        public void Dispose()
        {
        }
    }
}
