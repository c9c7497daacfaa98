/*
 * Checks WCF username/password credentials by looking up the user for the encoded name and
 * throwing SecurityTokenException when the encoded password does not match.
 */
using System.IdentityModel.Selectors;
using System.Security.Cryptography;
using JalnoTro;

namespace csbeheresrv
{
    public class UNValidator : UserNamePasswordValidator
    {
        public override void Validate(string encodedUserName, string encodedPassword)
        {
            var ui = IdentityProvider.GetUserInfoFromIdentity(encodedUserName);

            if (!ui.EncodedPasswordOK(encodedPassword))
                throw new System.IdentityModel.Tokens.SecurityTokenException("Unknown Username or Password");
        }
    }
}
