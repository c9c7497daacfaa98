/*
 * Registers itself as a parameter inspector on the operation it is attached to. Just before each
 * call of that operation, it sets the outgoing web response format to JSON, so the result is
 * serialized that way whatever the request used; the other hooks are empty.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace csbeheresrv.Services
{
    /// <summary>
    /// Makes one web operation answer in JSON, whatever format the request came in.
    /// </summary>
    public class JsonOperationBehavior : IOperationBehavior, IParameterInspector
    {
        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.ParameterInspectors.Add(this);
        }

        public object BeforeCall(string operationName, object[] inputs)
        {
            // Outside a web (HTTP) context there is no current context, so the format is left
            // alone.
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.Format = WebMessageFormat.Json;
            // Whatever is returned here is handed to AfterCall as correlation state, which it
            // ignores.
            return null;
        }

        public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState) { }
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }
        public void Validate(OperationDescription operationDescription) { }
    }
}
