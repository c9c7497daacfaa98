/*
 * Caches login data in the session. Set copies the current CsMembershipUser's name, id, module
 * flags and role-1 flag into session keys, and each getter calls Set lazily when its key is still
 * null. The Try* helpers remember per-session values: an explicit new value is stored and
 * returned, otherwise a stored value wins, otherwise the default is stored and returned.
 * NewReadySchool keeps the previous list of ready ids so it can spot additions. CsMembershipUser
 * wraps a person together with its module accesses and role ids.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;

namespace PelriDor.Extensions.CsAuthentication
{
    public static class SessionExtension
    {
        public const string FULL_NAME = "FullName";
        public const string USER_ID = "UserID";
        public const string USER_NAME = "UserName";
        public const string USER_ROLE_EVERYONE = "UserRoleEveryone";
        public const string NEW_READY_SCHOOL = "NewReadySchool";

        public static void Set(this HttpSessionStateBase session)
        {
            // The cast throws InvalidCastException when the membership provider returns a
            // MembershipUser of another type. A null result passes through the cast.
            var loggedUser = (CsMembershipUser)Membership.GetUser();
            // With no logged-in user nothing is stored, so every getter finds null again and calls
            // Set on each access. UserID then returns null and the flags read false.
            if (loggedUser == null)
                return;

            session[FULL_NAME] = loggedUser.FirstName + " " + loggedUser.LastName;

            session[USER_ID] = loggedUser.UserId;
            session[USER_NAME] = loggedUser.UserName;

            // Each flag is "true" when any module access row has exactly that modulename.
            session["Druzina"] = loggedUser.Modules.Any(m => m.modulename == "Druzina") ? "true" : "false";
            session["Dashboard"] = loggedUser.Modules.Any(m => m.modulename == "Dashboard") ? "true" : "false";
            session["DayOverview"] = loggedUser.Modules.Any(m => m.modulename == "DayOverview") ? "true" : "false";
            session["Roles"] = loggedUser.Modules.Any(m => m.modulename == "Roles") ? "true" : "false";
            session["Persons"] = loggedUser.Modules.Any(m => m.modulename == "Persons") ? "true" : "false";

            // Only role id 1 is checked for this flag.
            session[USER_ROLE_EVERYONE] = loggedUser.Roles.Any(m => m == 1) ? "true" : "false";
        }

        public static string FullName(this HttpSessionStateBase session)
        {
            if (session[FULL_NAME] == null)
                Set(session);

            return (string)session[FULL_NAME];
        }

        public static int? UserID(this HttpSessionStateBase session)
        {
            if (session[USER_ID] == null)
                Set(session);

            return (int?)session[USER_ID];
        }

        public static string UserName(this HttpSessionStateBase session)
        {
            if (session[USER_NAME] == null)
                Set(session);

            return (string)session[USER_NAME];
        }

        public static bool Druzina(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, "Druzina");
        }

        public static bool Dashboard(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, "Dashboard");
        }

        public static bool DayOverview(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, "DayOverview");
        }

        public static bool Roles(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, "Roles");
        }
        public static bool RoleEveryone(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, USER_ROLE_EVERYONE);
        }

        public static bool Persons(this HttpSessionStateBase session)
        {
            return GetTrueOrFalse(session, "Persons");
        }

        private static bool GetTrueOrFalse(HttpSessionStateBase session, string sessionKey)
        {
            if (session[sessionKey] == null)
                Set(session);

            // Anything other than the exact string "true", including null, reads as false.
            return (string)session[sessionKey] == "true";
        }

        /// <summary>
        /// Queries the database on every call; nothing is cached. Single throws unless exactly one
        /// person has the session's user id.
        /// </summary>
        public static bool HaveSchedule(this HttpSessionStateBase session)
        {
            using (CsbehereDbContext context = new CsbehereDbContext())
            {
                int? userID = UserID(session);
                person person = context.persons.Single(x => x.personid == userID);
                // A duty counts when it has started and its todate is open or later than 24 hours
                // ago. For example, with a todate of today 00:00 and a time of today 10:00, the
                // limit is yesterday 10:00, so the duty still counts for the rest of today.
                return person.personduties
                    .Where(d => DateTime.Now >= d.fromdate && (DateTime.Now.AddDays(-1) < d.todate || d.todate == null))
                    .Any(d => d.currentschedule?.advancedscheduleid != null || d.currentschedule?.weekscheduleid != null);

            }
        }

        /// <summary>
        /// Returns true when any current id was absent from the previous list. If there was no
        /// previous list, or it was empty, it returns true for any non-empty list. For example,
        /// previous [3,5] and current [5,7] gives true, but current [5] gives false because
        /// removals don't count.
        /// </summary>
        public static bool NewReadySchool(this HttpSessionStateBase session, List<signal> persons)
        {
            var personIDs = persons.Select(p => p.personid).ToList();

            // When the stored object is not a List<int?>, as yields null and the call behaves like
            // a first call.
            var oldPersons = session[NEW_READY_SCHOOL] as List<int?>;
            session[NEW_READY_SCHOOL] = personIDs;

            if (oldPersons != null && oldPersons.Any())
            {
                var newPersons = personIDs.Except(oldPersons);
                return newPersons.Any();
            }

            return personIDs.Any();
        }

        public static DateTime? TryGetMonth(this HttpSessionStateBase session, string sessionKey, DateTime? dateTime, DateTime defaultValue)
        {
            return session.TryGetDateTime(sessionKey, dateTime, defaultValue, "yyyy-MM");
        }

        public static DateTime TryGetDate(this HttpSessionStateBase session, string sessionKey, DateTime? dateTime, DateTime defaultValue)
        {
            return session.TryGetDateTime(sessionKey, dateTime, defaultValue, "yyyy-MM-dd");
        }

        /// <summary>
        /// A given dateTime is stored in the format but returned in full. TryGetMonth therefore
        /// stores only the year and month, and a later read parses back that month, not the
        /// original day. When the stored text doesn't parse, the default is returned and the stored
        /// value stays.
        /// </summary>
        private static DateTime TryGetDateTime(this HttpSessionStateBase session, string sessionKey, DateTime? dateTime, DateTime defaultValue, string format)
        {
            if (!dateTime.HasValue && session[sessionKey] != null)
            {
                if (DateTime.TryParse(session[sessionKey].ToString(), out DateTime dateValue))
                    return dateValue;

                return defaultValue;
            }

            if (dateTime.HasValue)
            {
                session[sessionKey] = dateTime.Value.ToString(format);
                return dateTime.Value;
            }

            session[sessionKey] = defaultValue.ToString(format);
            return defaultValue;
        }

        public static string TryGetChecked(this HttpSessionStateBase session, string sessionKey, bool? newValue = null, bool defaultValue = false)
        {
            var boolValue = session.TryGetBool(sessionKey, newValue, defaultValue);

            return boolValue ? "checked" : string.Empty;
        }

        /// <summary>
        /// Values are stored as "1" or "0"; any other stored string reads as false.
        /// </summary>
        public static bool TryGetBool(this HttpSessionStateBase session, string sessionKey, bool? newValue, bool defaultValue = false)
        {
            if (newValue == null && session[sessionKey] != null)
                return session[sessionKey].ToString() == "1";

            if (newValue.HasValue)
            {
                session[sessionKey] = newValue.Value ? "1" : "0";
                return newValue.Value;
            }

            session[sessionKey] = defaultValue ? "1" : "0";
            return defaultValue;
        }

        /// <summary>
        /// When the stored object is not an int[], the result is null. A null default stores null,
        /// so the next call with no new value falls through to the default again.
        /// </summary>
        public static int[] TryGetIntArray(this HttpSessionStateBase session, string sessionKey, int[] newValue, int[] defaultValue = null)
        {
            if (newValue == null && session[sessionKey] != null)
                return session[sessionKey] as int[];

            if (newValue != null)
            {
                session[sessionKey] = newValue;
                return newValue;
            }

            session[sessionKey] = defaultValue;
            return defaultValue;
        }
    }

    public class CsMembershipUser : MembershipUser
    {
        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public ICollection<person_module_accesses> Modules { get; set; }

        public int[] Roles { get; set; }

        /// <summary>
        /// Passes the provider name "CsMembership", nick as user name and personid as provider key.
        /// It also passes empty email, question and comment, approved and not locked out, and the
        /// current time for every timestamp.
        /// </summary>
        public CsMembershipUser(person user, ICollection<person_module_accesses> modules)
            : base("CsMembership", user.nick, user.personid, string.Empty, string.Empty, string.Empty, true, false, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now)
        {
            UserId = user.personid;
            FirstName = user.firstname;
            LastName = user.lastname;
            Modules = modules;
            // Holds the role ids from person_allroles, which Set checks for id 1.
            Roles = user.person_allroles.ToList().ConvertAll(r => r.roleid).ToArray();
        }
    }
}
