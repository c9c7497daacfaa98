using System;
using System.ServiceModel;
using System.ServiceModel.Security;
using CalteTo.CSBeHereAccessReference;

namespace CalteTo
{
    /// <summary>
    /// The WCF side of a connection to csbeheresrv: one CSBeHereAccessClient that logs in with the
    /// encoded user name and password on every call.
    /// </summary>
    public abstract class CSBehereSrvConnectionBase_WCF : ICSBehereSrvConnectionBase
    {
        protected CSBeHereAccessClient cbha = new CSBeHereAccessClient();

        /// <summary>
        /// Credentials can only be set before a client opens, so each login gets a new client.
        /// </summary>
        protected void InternalSetUserAndPassword(string encodedusername, string encodedpassword)
        {
            if (cbha.State != CommunicationState.Created)
            {
                cbha.Abort();
                cbha = new CSBeHereAccessClient();
            }
            cbha.ClientCredentials.UserName.UserName = encodedusername;
            cbha.ClientCredentials.UserName.Password = encodedpassword;
        }

        public string LoginAndGetSqlConnectionString()
        {
            try
            {
                return cbha.GetSqlConnectionString();
            }
            catch (FaultException<CsBeHereLicensingFault> ex)
            {
                throw new MessageException(ex.Detail.Message, ex);
            }
            catch (MessageSecurityException ex)
            {
                throw new MessageException("Neplatné jméno nebo heslo.", ex);
            }
            catch (CommunicationException ex)
            {
                throw new MessageException("Server CSBeHere není dostupný: " + ex.Message, ex);
            }
        }

        public DateTime? LicenseValidTo() => cbha.LicenseValidTo();

        /// <summary>
        /// Opens the door for timeout seconds; when the controller cannot be reached the handler gets
        /// the reason and the result is null.
        /// </summary>
        protected ushort? OpenLantavexDoor_HandleControllerNotConnected(byte[] controllerid, ushort timeout, Action<string> handler)
        {
            try
            {
                return cbha.OpenLantavexDoor(controllerid, timeout);
            }
            catch (FaultException<ControllerCommunicationFault> ex)
            {
                handler(ex.Detail.Exception?.Message ?? ex.Message);
                return null;
            }
        }
    }
}
