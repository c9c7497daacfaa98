/*
 * Tests how the service identifies callers and reports errors. GetUserInfoFromIdentity maps the
 * client user name to a caller kind: "!" gives SuperUser, "#" gives Terminal, and a Base64 string
 * gives NormalUser with its nick decoded. Each kind then checks a Base64-encoded password. The
 * last test passes a failure from the access service through JsonErrorHandler and reads the HTTP
 * fault back. The service assembly is referenced under the srv extern alias.
 */
extern alias srv;
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using srv::csbeheresrv;
using srv::csbeheresrv.Services;
using Xunit;

namespace CSBeHere.Tests.Service
{
    public class AccessTests
    {
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, the same encoding the normal-user identity
        /// uses for its nick.
        /// </summary>
        static string Encode(string s) => Convert.ToBase64String(Encoding.Unicode.GetBytes(s));

        [Theory]
        [InlineData("!", typeof(IdentityProvider.SuperUser))]
        [InlineData("#", typeof(IdentityProvider.Terminal))]
        [InlineData("bgBvAHYA4QBrAA==", typeof(IdentityProvider.NormalUser))]
        public void ClientUserNameTellsTheKindOfCaller(string identity, Type kind)
        {
            Assert.IsType(kind, IdentityProvider.GetUserInfoFromIdentity(identity));
        }

        [Fact]
        public void NormalUserNickIsDecodedFromUtf16Base64()
        {
            // The cast throws if another kind comes back.
            var user = (IdentityProvider.NormalUser)IdentityProvider.GetUserInfoFromIdentity("bgBvAHYA4QBrAA==");
            Assert.Equal("novák", user.loggedinnick);
        }

        [Theory]
        [InlineData("#", "<terminal-password>", true)]
        [InlineData("#", "<superuser-password>", false)]
        [InlineData("!", "<superuser-password>", true)]
        [InlineData("!", null, false)]
        public void PasswordIsCheckedAfterDecoding(string identity, string password, bool ok)
        {
            // A null password is sent as a string that is not Base64. The check must then return
            // false rather than throw.
            var encoded = password == null ? "not base64!" : Encode(password);
            Assert.Equal(ok, IdentityProvider.GetUserInfoFromIdentity(identity).EncodedPasswordOK(encoded));
        }

        [Fact]
        public void ServiceErrorBecomesJsonBadRequest()
        {
            // ThrowsAny also accepts derived exception types. The caught exception is what the
            // handler turns into a fault.
            var error = Assert.ThrowsAny<Exception>(() => new CSBeHereAccess().SimulateFailure());
            Message fault = null;

            // MessageVersion.None means a plain HTTP message with no SOAP envelope. ProvideFault
            // fills fault through the ref parameter.
            new JsonErrorHandler().ProvideFault(error, MessageVersion.None, ref fault);

            // The status code and content type are carried in the message's
            // HttpResponseMessageProperty, not in the body.
            var http = (HttpResponseMessageProperty)fault.Properties[HttpResponseMessageProperty.Name];
            Assert.Equal(HttpStatusCode.BadRequest, http.StatusCode);
            Assert.Equal("application/json", http.Headers[HttpResponseHeader.ContentType]);
            // The JSON body carries the outer message and a list of inner messages. No fault code
            // name is set for this failure.
            var details = (JsonErrorDetails)new DataContractJsonSerializer(typeof(JsonErrorDetails)).ReadObject(fault.GetReaderAtBodyContents());
            Assert.Equal("outer exception", details.Message);
            Assert.Equal(new[] { "inner exception" }, details.InnerMessages);
            Assert.Null(details.FaultCodeName);
        }
    }
}
