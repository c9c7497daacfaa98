/*
 * Membership provider that checks users against the persons table. It accepts a nick with a
 * password checked against the stored hash, or a login token from the weblink button, and it can
 * look up a user together with their module accesses. All other provider features are fixed off:
 * there is no reset, no retrieval and no lockout, and the user-management methods throw
 * NotSupportedException. Each call opens and disposes its own database context.
 */
using JalnoTro;
using System;
using System.Linq;
using System.Web.Security;

namespace PelriDor.Extensions.CsAuthentication
{
    /// <summary>
    /// Membership provider "CsMembership" (default in Web.config): users are the persons of the
    /// database, checked by nick and salted password hash, or by a login token.
    /// </summary>
    public class CsMembership : MembershipProvider
    {
        public override string ApplicationName { get; set; } = "PelriDor";

        public override bool ValidateUser(string username, string password)
        {
            // An empty nick or a null password fails without a query; an empty password is still
            // checked against the hash.
            if (string.IsNullOrEmpty(username) || password == null)
                return false;
            using (var dbc = new CsbehereDbContext())
            {
                // SingleOrDefault throws if two persons share the nick.
                var person = dbc.persons.SingleOrDefault(p => p.nick == username);
                // A person without a password hash can never log in by password; PasswordValid
                // runs only when a hash exists.
                return person?.passwordhash != null && person.PasswordValid(password);
            }
        }

        /// <summary>
        /// Accepts a login token written by the weblink button while it is still valid; gives the
        /// nick of its person.
        /// </summary>
        public static bool ValidateUser(string logintoken, out string nick)
        {
            // nick is cleared first because an out parameter must be set on every return path.
            nick = null;
            if (string.IsNullOrWhiteSpace(logintoken))
                return false;
            using (var dbc = new CsbehereDbContext())
            {
                var now = DateTime.Now;
                // A null validto means the token never expires; otherwise the token holds up to
                // and including validto, compared with local time.
                var person = dbc.persons.FirstOrDefault(p => p.logintoken == logintoken && (p.logintokenvalidto == null || p.logintokenvalidto >= now));
                nick = person?.nick;
                return person != null;
            }
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            if (string.IsNullOrEmpty(username))
                return null;
            using (var dbc = new CsbehereDbContext())
            {
                var person = dbc.persons.SingleOrDefault(p => p.nick == username);
                if (person == null)
                    return null;
                // The module accesses are loaded before the context is disposed, so
                // CsMembershipUser gets them as a ready list.
                var modules = dbc.person_module_accesses.Where(m => m.personid == person.personid).ToList();
                return new CsMembershipUser(person, modules);
            }
        }

        public override bool EnablePasswordReset => false;
        public override bool EnablePasswordRetrieval => false;
        /// <summary>
        /// These zero values mean the provider enforces no lockout, no minimum length and no
        /// special characters.
        /// </summary>
        public override int MaxInvalidPasswordAttempts => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 0;
        public override int PasswordAttemptWindow => 0;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Hashed;
        public override string PasswordStrengthRegularExpression => string.Empty;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => false;
        /// <summary>
        /// The management methods below are not supported and throw when called.
        /// </summary>
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        /// <summary>
        /// Users can be found only by nick, not by provider key.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
    }
}
