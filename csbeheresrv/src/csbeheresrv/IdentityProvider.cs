using JalnoTro;
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;

namespace csbeheresrv
{
    /// <summary>
    /// Tells who calls a service operation, from the user name the client sends: "!" is the
    /// superuser (an empty login), "#" a terminal, anything else a person's nick as Base64 of its
    /// UTF-16 text. Passwords travel as Base64 of UTF-16 text as well.
    /// </summary>
    public static class IdentityProvider
    {
        const string SuperUserIdentity = "!";
        const string TerminalIdentity = "#";

        static string Decode(string encoded) => Encoding.Unicode.GetString(Convert.FromBase64String(encoded));

        public abstract class LoggedUserInfo
        {
            /// <summary>
            /// Checks a password as the client sends it; a password that is not Base64 is wrong.
            /// </summary>
            public bool EncodedPasswordOK(string encodedpassword)
            {
                string password;
                try
                {
                    password = Decode(encodedpassword);
                }
                catch (FormatException)
                {
                    return false;
                }
                return PasswordOK(password);
            }

            protected abstract bool PasswordOK(string password);
        }

        public class NormalUser : LoggedUserInfo
        {
            public readonly string loggedinnick;

            public NormalUser(string nick)
            {
                loggedinnick = nick;
            }

            protected override bool PasswordOK(string password)
            {
                using (var dbctx = new CsbehereDbContext())
                    return dbctx.persons.SingleOrDefault(p => p.nick == loggedinnick)?.PasswordValid(password) ?? false;
            }

            public override string ToString() => $"{nameof(NormalUser)} {loggedinnick}";
        }

        public class SuperUser : LoggedUserInfo
        {
            protected override bool PasswordOK(string password) => password == "<superuser-password>";
        }

        public class Terminal : LoggedUserInfo
        {
            protected override bool PasswordOK(string password) => password == "<terminal-password>";
        }

        public static LoggedUserInfo GetUserInfoFromIdentity(string identity)
        {
            switch (identity)
            {
                case SuperUserIdentity: return new SuperUser();
                case TerminalIdentity: return new Terminal();
                default: return new NormalUser(Decode(identity));
            }
        }

        /// <summary>
        /// The caller of the running operation: the SOAP user name, or the REST Basic user that
        /// the authorization policy put into the security context.
        /// </summary>
        public static LoggedUserInfo GetLoggedInUserInfo() =>
            GetUserInfoFromIdentity(ServiceSecurityContext.Current.PrimaryIdentity.Name);
    }
}
