/*
 * Provides the terminal's single server connection, chosen on first access: gRPC when the
 * configuration holds a connection string named GrpcConnection, otherwise WCF. Both
 * implementations set the terminal's login in their constructors and expose one call that asks the
 * server whether a person's key may pass a terminal button.
 */
using CalteTo;
using System;
using System.Configuration;
using System.Text;

namespace VelveVel
{
    public static class DraviRaSrvConnection
    {
        public static IDraviRaSrvConnection_Terminal Instance
        {
            get
            {
                // Created once; later accesses return the same object, so configuration changes
                // after the first access are not picked up.
                if (_Instance == null)
                {
                    ConnectionStringSettings cnnstr = ConfigurationManager.ConnectionStrings["GrpcConnection"];
                    if (cnnstr != null) _Instance = new DraviRaSrvConnection_Terminal_Grpc(cnnstr.ConnectionString);
                    else _Instance = new DraviRaSrvConnection_Terminal_WCF();
                }
                return _Instance;
            }
        }

        private static IDraviRaSrvConnection_Terminal _Instance;
    }


    public class DraviRaSrvConnection_Terminal_WCF : CSBehereSrvConnectionBase_WCF, IDraviRaSrvConnection_Terminal
    {
        internal DraviRaSrvConnection_Terminal_WCF() : base()
        {
            // The WCF base receives the password as Base64 of its UTF-16 bytes, while the gRPC
            // variant passes it as plain text.
            this.InternalSetUserAndPassword("#", Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes("<terminal-password>")));
        }

        public bool TryPassTerminalButton(int terminalbuttonid, int personkeyid, out int authenticationid)
        {
            return cbha.TryPassTerminalButton(terminalbuttonid, personkeyid, out authenticationid);
        }
    }



    public class DraviRaSrvConnection_Terminal_Grpc : CSBehereSrvConnectionBase_Grpc, IDraviRaSrvConnection_Terminal
    {
        internal DraviRaSrvConnection_Terminal_Grpc(string address) : base(address)
        {
            this.SetUserAndPassword("\n", "<terminal-password>");
        }

        public bool TryPassTerminalButton(int terminalbuttonid, int personkeyid, out int authenticationid)
        {
            // Maps the arguments into a request message and unpacks the reply: Accepted becomes
            // the return value and Authenticationid the out parameter.
            var reply = CallServer((cbha) => cbha.TryPassTerminalButton(new LantaVex.BeHere.TryPassTerminalButtonRequest()
            {
                Terminalbuttonid = terminalbuttonid,
                Personkeyid = personkeyid
            }));
            authenticationid = reply.Authenticationid;
            return reply.Accepted;
        }
    }
}
