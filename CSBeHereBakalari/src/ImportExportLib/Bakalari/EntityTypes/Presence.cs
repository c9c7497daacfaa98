/*
 * Serialized form of one authentication in the upload request. Each property reads the wrapped
 * authentication when serialized: the time is formatted as yyyyMMddHHmmss, the direction as 1 for
 * an entry and 0 otherwise, and PresenceChange is always 1.
 */
using Newtonsoft.Json;

namespace ImportExportLib.Bakalari.EntityTypes
{
    public class Presence
    {
        [JsonIgnore]
        private readonly IAuthentication _authentication;

        public Presence(IAuthentication authentication)
        {
            _authentication = authentication;
        }

        public string RecordID => _authentication.AuthenticationID.ToString();
        public string UserID => _authentication.PersonID;
        public string UserType => _authentication.PersonType;
        public string DateAndTime => _authentication.Time.ToString("yyyyMMddHHmmss");
        public string Direction => (_authentication.IsEntry?1:0).ToString();
        public string GateWay => _authentication.GatewayID;
        public string PresenceChange => "1";
    }
}
