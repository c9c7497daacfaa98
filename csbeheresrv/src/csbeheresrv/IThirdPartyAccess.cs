using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace csbeheresrv
{
    /// <summary>
    /// Read access for other systems: the passes of one person, found by its external number.
    /// </summary>
    [ServiceContract]
    public interface IThirdPartyAccess
    {
        [OperationContract]
        [WebInvoke(BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [FaultContract(typeof(PersonNotSpecifiedFault))]
        [FaultContract(typeof(PersonNotFoundFault))]
        PassInformation[] GetPasses(string externalnr, DateTime from, DateTime to);
    }

    [Serializable, DataContract]
    public class PassInformation
    {
        /// <summary>
        /// Name of the device the pass went through
        /// </summary>
        [DataMember]
        public string authentdevice;
        [DataMember]
        public DateTime datetime;
    }

    [Serializable, DataContract]
    public class PersonNotSpecifiedFault
    {
        public PersonNotSpecifiedFault() { }
    }

    [Serializable, DataContract]
    public class PersonNotFoundFault
    {
        public PersonNotFoundFault() { }
    }
}
