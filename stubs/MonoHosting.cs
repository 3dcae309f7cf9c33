// Host glue for Mono's ASP.NET and WCF, where these services run differently than on .NET:
// - WCF keeps one service instance, and so one ObjectContext, for all the calls of a binding without
//   sessions, where .NET makes one per call: PerCall makes it one per call (<perCall/> service behavior);
// - WCF fails when it writes an empty HTTP reply (a void operation on webHttpBinding, such as POST
//   /buyBook): WebHttpReplies is the webHttp endpoint behavior, sending such replies without a body;
// - WCF leaves an ambient transaction that never ends (a TransactionScope opened by its channel listener)
//   on the thread that opens a service host, where later requests would put their SQL in it, never
//   committed: AmbientTransactionReset (an HTTP module) clears it.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Transactions;
using System.Web;

namespace MonoHosting
{
    public class PerCallElement : BehaviorExtensionElement
    {
        public override Type BehaviorType => typeof(PerCall);

        protected override object CreateBehavior() => new PerCall();
    }

    class PerCall : IServiceBehavior
    {
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) =>
            serviceDescription.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }

    public class WebHttpElement : BehaviorExtensionElement
    {
        public override Type BehaviorType => typeof(WebHttpReplies);

        protected override object CreateBehavior() => new WebHttpReplies();
    }

    class WebHttpReplies : WebHttpBehavior
    {
        protected override IDispatchMessageFormatter GetReplyDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
        {
            var formatter = base.GetReplyDispatchFormatter(operation, endpoint);
            return operation.Messages[1].Body.ReturnValue.Type == typeof(void) ? new NoBody(formatter) : formatter;
        }

        class NoBody : IDispatchMessageFormatter
        {
            readonly IDispatchMessageFormatter formatter;

            public NoBody(IDispatchMessageFormatter formatter)
            {
                this.formatter = formatter;
            }

            public void DeserializeRequest(Message message, object[] parameters) => formatter.DeserializeRequest(message, parameters);

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                var reply = formatter.SerializeReply(messageVersion, parameters, result);
                if (!reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out var property))
                    reply.Properties.Add(HttpResponseMessageProperty.Name, property = new HttpResponseMessageProperty());
                ((HttpResponseMessageProperty)property).SuppressEntityBody = true;
                return reply;
            }
        }
    }

    public class AmbientTransactionReset : IHttpModule
    {
        public void Init(HttpApplication application) => application.EndRequest += (sender, e) => Transaction.Current = null;

        public void Dispose()
        {
        }
    }
}
