/*
 * Extends IThirdPartyAccess with one operation that answers HTTP OPTIONS requests on any URI.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace csbeheresrv
{
	/// <summary>
	/// Called by rest clients
	/// </summary>
	[ServiceContract]
	public interface IThirdPartyJSONAccess : IThirdPartyAccess
	{
		[OperationContract]
		[WebInvoke(UriTemplate = "*", Method = "OPTIONS")]
		bool HandleHttpOptionsRequest();
	}
}
