/*
 * Adds a message inspector to the dispatch runtime of each endpoint this behavior is configured
 * on, and gives it a fixed table of CORS header names and values. WCF configuration builds the
 * element and calls CreateBehavior to get the endpoint behavior. ApplyDispatchBehavior then hooks
 * in the inspector when the service host opens, and the other interface members do nothing.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace csbeheresrv.Services
{
    /// <summary>
    /// Config extension "crossOriginResourceSharingBehavior": every reply of the endpoint carries
    /// the CORS headers, so browser apps of other origins may call it.
    /// </summary>
    public class EnableCrossOriginResourceSharingBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // A wildcard origin admits callers from any site. Authorization is listed so that
            // browser calls which carry credentials in that header are not refused.
            var requiredHeaders = new Dictionary<string, string>
            {
                { "Access-Control-Allow-Origin", "*" },
                { "Access-Control-Allow-Methods", "POST,GET,PUT,DELETE,OPTIONS" },
                { "Access-Control-Allow-Headers", "X-Requested-With,Content-Type,Authorization" }
            };
            // Add rather than replace, so inspectors already on the runtime stay in place; each
            // endpoint dispatcher gets its own inspector and dictionary.
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CustomHeaderMessageInspector(requiredHeaders));
        }

        public override Type BehaviorType => typeof(EnableCrossOriginResourceSharingBehavior);

        protected override object CreateBehavior() => new EnableCrossOriginResourceSharingBehavior();

        public void Validate(ServiceEndpoint endpoint) { }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
    }
}
