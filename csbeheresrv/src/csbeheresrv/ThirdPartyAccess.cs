/*
 * Lets outside systems read a person's passes and checks their credentials. GetPasses finds a
 * person by main external number and returns that person's authentication times with the device
 * names. ThirdPartyUNValidator accepts a user name and password only when the single third-party
 * access record says they are valid.
 */
using JalnoTro;
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace csbeheresrv
{
    public class ThirdPartyAccess : IThirdPartyAccess,IThirdPartyJSONAccess
    {
        public PassInformation[] GetPasses(string externalnr, DateTime from, DateTime to)
        {
            if (String.IsNullOrEmpty(externalnr))
                throw new FaultException<PersonNotSpecifiedFault>(new PersonNotSpecifiedFault(), "External id not specified.");
            using (var dc = new CsbehereDbContext())
            {
                // SingleOrDefault gives null when no person has the number and throws when more
                // than one does.
                int? personid = dc.persons.SingleOrDefault(p => p.mainexternalnr == externalnr)?.personid;
                if (!personid.HasValue)
                    throw new FaultException<PersonNotFoundFault>(new PersonNotFoundFault(), "Person with external id " + externalnr + " not found.");

                // from is inclusive and to is exclusive: a range from 08:00 to 12:00 includes a
                // pass at 08:00 but not one at 12:00. The inner join drops authentications whose
                // device id has no authentdevices row.
                return
                    dc.effauthentications
                        .Where(a => a.personid == personid && a.requesttime >= from && a.requesttime < to)
                        .Join(
                            dc.authentdevices,
                            a => a.authentdeviceid,
                            ad => ad.authentdeviceid,
                            (a, ad) => new PassInformation { authentdevice = ad.name, datetime = a.requesttime })
                        .ToArray();
            }
        }

        //CORS podpora
        public bool HandleHttpOptionsRequest()
        {
            //https://stackoverflow.com/questions/7080398/how-to-enable-cross-domain-requests-via-jsonp-and-wcf/14245031#14245031

            if (WebOperationContext.Current != null && WebOperationContext.Current.IncomingRequest.Method == "OPTIONS")
            {
                return true;
            }
            // Reached for any other HTTP method, and also when there is no web context at all.
            return false;
        }
    }

    public class ThirdPartyUNValidator : UserNamePasswordValidator
    {
        public override void Validate(string userBytes, string passwordBytes)
        {
            // Check that the username and password are valid.
            string username = userBytes;
            string password = passwordBytes;

            // An empty user name is rejected without touching the database.
            if (username == "")
            {
                throw new SecurityTokenException("Unknown Username or Password");
            }

            thirdpartyaccess thirdpartyaccess;
            using (var dc = new CsbehereDbContext())
            {
                // At most one access record is expected; SingleOrDefault throws if there are more.
                thirdpartyaccess = dc.thirdpartyaccesses.SingleOrDefault();
            }
            // Every rejection uses the same message, so the caller cannot tell a missing record
            // from wrong credentials.
            if (thirdpartyaccess == null)
                throw new SecurityTokenException("Unknown Username or Password");
            if (!thirdpartyaccess.UserAndPasswordValid(username, password))
                throw new SecurityTokenException("Unknown Username or Password");
        }
    }
}
