/*
 * Wraps a generated gRPC client so that each call carries a bearer token from a login, and repeats
 * a call once after a fresh login when the server answers Unauthenticated. The interceptor reads
 * the token field each time a call goes out, so InternalLogin only has to replace that field.
 * CallServer and CallServerAsync log in first whenever userinitialized is false, and
 * SetUserAndPassword clears that flag. The public methods go through CallServer and turn chosen
 * RPC failures into a MessageException or a handler callback.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Grpc.Core.Interceptors;
using LantaVex.BeHere;

namespace CalteTo
{
    /// <summary>
    /// The gRPC side of a connection to csbeheresrv: logs in with user name and password for a
    /// token, sends the token with every call and logs in again when the server refuses it.
    /// </summary>
    public abstract class CSBehereSrvConnectionBase_Grpc : ICSBehereSrvConnectionBase
    {
        private readonly CsBeHereService.CsBeHereServiceClient client;
        private string username;
        private string password;
        private string token;
        /// <summary>
        /// Volatile so that a reset made by SetUserAndPassword on one thread is seen by the next
        /// CallServer on another thread.
        /// </summary>
        protected volatile bool userinitialized;

        protected CSBehereSrvConnectionBase_Grpc(string address)
        {
            var channel = new Channel(address, ChannelCredentials.Insecure);
            client = new CsBeHereService.CsBeHereServiceClient(channel.Intercept(headers =>
            {
                // Before the first login the token is null, so no authorization header is sent.
                if (token != null) headers.Add("authorization", "Bearer " + token);
                return headers;
            }));
        }

        public void SetUserAndPassword(string username, string password)
        {
            this.username = username;
            this.password = password;
            userinitialized = false;
        }

        protected void InternalLogin()
        {
            // Clearing the token first keeps the refused token off the Login call itself.
            token = null;
            // Missing credentials go out as empty strings, because protobuf string fields reject
            // null.
            token = client.Login(new LoginRequest { User = username ?? "", Password = password ?? "" }).Value;
            userinitialized = true;
        }

        protected T CallServer<T>(Func<CsBeHereService.CsBeHereServiceClient, T> call)
        {
            if (!userinitialized) InternalLogin();
            try
            {
                return call(client);
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated)
            {
                InternalLogin();
                // The retry is not guarded, so a second Unauthenticated error reaches the caller.
                return call(client);
            }
        }

        protected async Task<T> CallServerAsync<T>(Func<CsBeHereService.CsBeHereServiceClient, Task<T>> call)
        {
            if (!userinitialized) InternalLogin();
            try
            {
                return await call(client);
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated)
            {
                InternalLogin();
                return await call(client);
            }
        }

        public string LoginAndGetSqlConnectionString()
        {
            try
            {
                return CallServer(c => c.GetSqlConnectionString(new Empty())).Value;
            }
            catch (RpcException ex)
            {
                // Every RpcException, including one left after the retry, becomes a
                // MessageException carrying the server's detail text.
                throw new MessageException(ex.Status.Detail, ex);
            }
        }

        public DateTime? LicenseValidTo()
        {
            var validto = CallServer(c => c.LicenseValidTo(new Empty()));
            // A timestamp of zero seconds and zero nanoseconds means no date, so the result is
            // null.
            if (validto.Seconds == 0 && validto.Nanos == 0) return null;
            // ToDateTime yields UTC, which is then converted to the machine's local time.
            return validto.ToDateTime().ToLocalTime();
        }

        /// <summary>
        /// Opens the door for timeout seconds; when the controller cannot be reached the handler gets
        /// the reason and the result is null.
        /// </summary>
        public ushort? OpenLantavexDoor_HandleControllerNotConnected(byte[] controllerid, ushort timeout, Action<string> handler)
        {
            try
            {
                return (ushort)CallServer(c => c.OpenLantavexDoor(new OpenDoorRequest { Controllerid = ByteString.CopyFrom(controllerid), Timeout = timeout })).Value;
            }
            catch (RpcException ex) when (ex.StatusCode == StatusCode.FailedPrecondition)
            {
                // Only FailedPrecondition goes to the handler; any other RPC error propagates.
                handler(ex.Status.Detail);
                return null;
            }
        }
    }
}
