/*
 * Message inspector that adds a fixed set of HTTP headers to every reply, reusing the reply's HTTP
 * response property or creating and attaching one if it has none.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace csbeheresrv.Services
{
	internal class CustomHeaderMessageInspector: IDispatchMessageInspector
	{
		private Dictionary<string, string> requiredHeaders;

		public CustomHeaderMessageInspector(Dictionary<string, string> headers)
		{
			// A null dictionary is treated as no headers, so BeforeSendReply never has to check
			// for null.
			requiredHeaders = headers ?? new Dictionary<string, string>();
		}

		public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
		{
			// No correlation state is needed, because the reply headers depend only on the
			// configured dictionary.
			return null;
		}

		public void BeforeSendReply(ref Message reply, object correlationState)
		{
			HttpResponseMessageProperty httpResponseMessageProperty;

			if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out object prop))
			{
				httpResponseMessageProperty = (HttpResponseMessageProperty)prop;
			}
			else
			{
				httpResponseMessageProperty = new HttpResponseMessageProperty();
				reply.Properties.Add(HttpResponseMessageProperty.Name, httpResponseMessageProperty);
			}

			//We can add our custom response headers in this method.
			foreach (KeyValuePair<string, string> header in requiredHeaders)
			{
				httpResponseMessageProperty.Headers.Add(header.Key, header.Value);
			}
		}
	}
}
