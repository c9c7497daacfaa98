/*
 * Shared string names for controllers, actions, cookies, partial views and session keys, so other
 * code refers to them through one place instead of repeating literals. Each nested class that has
 * a This field describes one controller. Its This holds the controller name made by stripping the
 * word Controller, and its other fields hold action names. The top-level fields and ACT hold
 * further names. COOKIE holds cookie names, PARTIAL holds partial view names, and SESS holds short
 * session keys.
 */
namespace PelriDor
{
    public static class WebConst
    {
        /// <summary>
        /// Usable only inside WebConst. It removes every occurrence of "Controller", not just a
        /// trailing one: "AttendanceController" becomes "Attendance".
        /// </summary>
        static string RemoveController(this string value) =>
             value.Replace("Controller", "");

        /// <summary>
        /// Unlike the const groups further down, these static fields can be reassigned at runtime
        /// and are set when WebConst is first used.
        /// </summary>
        public static string Doors = "Doors";
        public static string DailyOverview = "DailyOverview";
        public static string Employees = "Employees";
        public static string Role = "Role";
        public static string Settings = "Settings";
        public static string UserHome = "UserHome";
        public static string CurrentPage = "CurrentPage";


        public static class Attendance
        {
            /// <summary>
            /// Evaluates to "Attendance", the same text that Index holds below.
            /// </summary>
            public static string This = "AttendanceController".RemoveController();
            public static string Index = "Attendance";
            public static string UserDevices = "UserDevices";
            public static string OpenSWEntry = "OpenSWEntry";
            public static string MonthView = "MonthView";
            public static string OtherMonthsPresence = "OtherMonthsPresence";
            public static string DeletePresence = "DeletePresence";
            public static string AuthorizePresence = "AuthorizePresence";
            public static string ShowEditDialog = "ShowEditDialog";
            public static string ShowVacationDialog = "ShowVacationDialog";
            public static string DeleteVacation = "DeleteVacation";
            public static string TodayPresence = "TodayPresence";
            public static string CancelLast = "CancelLast";
        }

        public static class Sessionless
        {
            public static string This = "SessionlessController".RemoveController();
            public static string ThisMonthPresence = "ThisMonthPresence";
            public static string TotalSaldo = "TotalSaldo";
        }

        public static class School
        {
            public static string This = "SchoolController".RemoveController();
            public static string Index = "Index";
            public static string SchoolLeave = "SchoolLeave";
            public static string SetActivity = "SetActivity";
            public static string AddPresent = "AddPresent";
            public static string MovePresnet = "MovePresent";
        }
        public static class Activity
        {
            public static string This = "ActivityController".RemoveController();
            public static string WriteAllActivities = "WriteAllActivities";
            public static string AbsentPeople = "AbsentPeople";
            public static string PresentPeople = "PresentPeople";
            public static string RenderActiveSchool = "RenderActiveSchool";
            public static string RenderReadySchool = "RenderReadySchool";
            public static string RenderLeavedSchool = "RenderLeavedSchool";
        }

        public static class Login
        {
            /// <summary>
            /// Evaluates to "Login". Index here is the plain action name "Index", while the Index
            /// of Attendance and UserProfile holds a different name.
            /// </summary>
            public static string This = "LoginController".RemoveController();
            public static string Index = "Index";
            public static string Authorise = "Authorise";
            public static string Logout = "Logout";
            public static string TokenInvalid = "TokenInvalid";
        }
        public static class UserProfile
        {
            public static string This = "UserProfileController".RemoveController();
            public static string Index = "UserProfile";
            public static string ManageUser = "ManageUser";
            public static string EditUserData = "EditUserData";
        }

        /// <summary>
        /// A const, so its value is compiled into callers and can be used in attribute arguments.
        /// </summary>
        public static class ACT
        {
            public const string ChangePasswordV = "ChangePasswordV";
        }

        public static class COOKIE
        {
            /// <summary>
            /// Cookie names as stored in the browser; renaming one means cookies already saved
            /// under the old name are no longer read.
            /// </summary>
            public const string SCHOOL_ACTIVITY_SELECT = "CSBHschoolSelectActivity";
            public const string SCHOOL_ADD_CHECK = "CSBHschoolCheckOnlyFromActivity";
            public const string SCHOOL_NOTIFI = "EnableSchoolNotifi";
            public const string CS_COOOKE = "CsCookie";
        }

        public static class PARTIAL
        {
            /// <summary>
            /// Partial view names used when rendering; each must match the name of an existing
            /// view.
            /// </summary>
            public const string MESSAGE_BOX = "MessageBox";
            public const string MONTH_SELECT = "_MonthSelect";
            public const string ALERT = "Alert";
        }
        public static class SESS
        {
            /// <summary>
            /// Short session keys; each must stay distinct, because two keys with the same text
            /// would share one session entry.
            /// </summary>
            public const string SCHOOL_READY_LIST = "SRL";
            public const string DAILY_OVERVIEW_DATE = "DOD";
            public const string DAILY_OVERVIEW_EMPLOYED = "DOE";
            public const string DAILY_OVERVIEW_PRESENT = "DOP";
            public const string DAILY_OVERVIEW_ALL = "DOA";
            public const string DAILY_OVERVIEW_TEAMS = "DOT";
        }
    }
}
