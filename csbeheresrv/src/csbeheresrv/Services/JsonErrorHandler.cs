/*
 * Returns service errors as JSON instead of SOAP faults: ProvideFault serializes the exception
 * message, type, fault code and inner messages into a JSON body sent with status 400.
 * JSONEndpointBehavior, usable from configuration because it is a behavior extension element, adds
 * a JsonOperationBehavior to each operation of the endpoint it is applied to.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Net;

namespace csbeheresrv.Services
{
    public class JsonErrorDetails
    {
        public string Message { get; set; }
        public string ExceptionType { get; set; }
        public string FaultCodeName { get; set; }
        public string[] InnerMessages { get; set; }
    }


    public class JsonErrorHandler : IErrorHandler
    {
        // inspire : http://www.codeproject.com/Articles/332994/ASP8602-WCF-45-REST-Error-Handling-Using-ErrorHand

        #region IErrorHandler Members

        public bool HandleError(Exception error)
        {
            // True tells WCF the error is handled, so it does not abort the session or instance
            // context because of it.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // Create the fault object to serialize
            var objectForJson = new JsonErrorDetails { Message = error.Message, ExceptionType = error.GetType().FullName };
            var fe = error as FaultException;
            if (fe != null)
            {
                // Only FaultException carries a fault code; for other exceptions FaultCodeName
                // stays null.
                objectForJson.FaultCodeName = fe.Code.Name;
            }
            var messages = new List<string>();

            Exception innerException = error.InnerException;
            // Walks the inner exception chain from the outermost inward, so InnerMessages keeps
            // that order and is empty when there is no inner exception.
            while (innerException != null)
            {
                messages.Add(innerException.Message);
                innerException = innerException.InnerException;
            }

            objectForJson.InnerMessages = messages.ToArray();

            // Create a message containing the fault

            // The fault message must match the request version (to avoid error "The content type of the fault message ... is not HTML"
            fault = Message.CreateMessage(version, "", objectForJson, new DataContractJsonSerializer(typeof(JsonErrorDetails)));

            // Tell WCF to use JSON encoding rather than default XML
            var wbf = new WebBodyFormatMessageProperty(WebContentFormat.Json);
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, wbf);

            var rmp = new HttpResponseMessageProperty
            {
                StatusCode = HttpStatusCode.BadRequest, // JSON errors should always be 400 Bad Request and not 200
                StatusDescription = "Bad Request"
            };
            rmp.Headers[HttpResponseHeader.ContentType] = "application/json";
            fault.Properties.Add(HttpResponseMessageProperty.Name, rmp);
        }

        #endregion
    }

    public class JSONEndpointBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            foreach (var operation in endpoint.Contract.Operations)
            {
                // Runs once per endpoint while the dispatcher is built; every operation of the
                // contract gets its own behavior instance.
                operation.Behaviors.Add(new JsonOperationBehavior());
            }
        }

        public override Type BehaviorType
        {
            get { return typeof(JSONEndpointBehavior); }
        }

        /// <summary>
        /// Called by the configuration system to create the behavior named in a config file.
        /// </summary>
        protected override object CreateBehavior()
        {
            return new JSONEndpointBehavior();
        }

        /// <summary>
        /// No validation, binding parameters or client-side changes are needed, so these members
        /// are empty.
        /// </summary>
        public void Validate(ServiceEndpoint endpoint) { }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
    }
}
