// Host glue for Mono's WCF, which fails when it writes an empty HTTP reply (a void operation on
// webHttpBinding, such as POST /buyBook): the webHttp endpoint behavior, sending such replies without a body.
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace MonoHosting
{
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
}
