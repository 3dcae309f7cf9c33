/*
 * Declares a SOAP-style WCF contract exposing DoWork and GetBooks, with known types resolved
 * through DataHelper.GetKnownTypes.
 */
using System.Web;
using System.ServiceModel;
using bookstore.Data;

namespace bookstore.ServicesWCF
{    
    [ServiceContract]
    [ServiceKnownType("GetKnownTypes", typeof(DataHelper))]
    public interface IBookstoreWCF
    {
        [OperationContract]
        void DoWork();

        [OperationContract]
        Book[] GetBooks();
    }

}
