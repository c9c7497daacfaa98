using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace csbeheresrv.Services
{
    /// <summary>
    /// Config extension "jsonErrorBehavior": errors of a JSON endpoint go out through
    /// JsonErrorHandler as a 400 with a JSON body instead of a SOAP fault or an HTML page.
    /// </summary>
    public class JSONErrorBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            var errorhandlers = endpointDispatcher.ChannelDispatcher.ErrorHandlers;
            errorhandlers.Clear();
            errorhandlers.Add(new JsonErrorHandler());
        }

        public override Type BehaviorType => typeof(JSONErrorBehavior);

        protected override object CreateBehavior() => new JSONErrorBehavior();

        public void Validate(ServiceEndpoint endpoint) { }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
    }
}
