/*
 * Watches database tables for changes through SQL Server query notifications, all registered on
 * one shared connection. The static constructor opens that connection and starts the SqlDependency
 * listener. Each registration builds a SqlCommand and attaches a SqlDependency whose OnChange
 * handler re-registers the same query and then invokes the caller's callback. It then executes the
 * command under a lock on the connection so the subscription is created. Because a SqlDependency
 * fires only once, the re-registration inside the handler is what keeps monitoring alive after the
 * first notification. Callers' delegates are wrapped in WeakAction or WeakActionParam objects
 * before the handlers capture them.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Lantavex.Base;
using JalnoTro;

namespace Csbehere.commoncs
{
    /// <summary>
    /// All dependency monitoring is done in one and the same connection. 
    /// </summary>
    public static class DBStateMonitor
    {
        /// <summary>
        /// Shared by every registration; each registration method locks on this object around
        /// ExecuteScalar, so commands from different threads, including notification handlers that
        /// re-register, do not run on it at the same time.
        /// </summary>
        private static SqlConnection _conn;
        /// <summary>
        /// Can be used to run your own commands but watching out for sqldependency
        /// </summary>
        public static SqlConnection DependencyConnection => _conn;

        /// <summary>
        /// Runs once before the first member of the class is used, so the connection is open and
        /// SqlDependency.Start has been called for the same connection string before any dependency
        /// is created. If opening fails, the type initializer throws and every later use of the
        /// class throws as well.
        /// </summary>
        static DBStateMonitor()
        {
            _conn = new SqlConnection(CsbehereDbContext.SqlConnectionString);
            _conn.Open();
            SqlDependency.Start(CsbehereDbContext.SqlConnectionString);
        }

        public static void RegisterVacationChanged(Action<SqlNotificationEventArgs> action, int personid)
        {
            // The delegate is wrapped once, so every re-registration after a change reuses the
            // same wrapper.
            registerVacationChanged(new WeakActionParam<SqlNotificationEventArgs>(action), personid);
        }
        private static void registerVacationChanged(WeakActionParam<SqlNotificationEventArgs> action, int personid)
        {
            SqlCommand cmd = new SqlCommand("SELECT v.vacationid, v.persondutyid, v.datefrom, v.dateto \r\n" +
                                            "FROM dbo.vacations v \r\n" +
                                            "join dbo.personduties pd on pd.persondutyid = v.persondutyid\r\n" +
                                            "WHERE pd.personid = @personid", _conn);
            cmd.Parameters.AddWithValue("@personid", personid);
            SqlDependency dep = new SqlDependency(cmd);
            // Re-registers only on a real data change, but the callback runs for every
            // notification type, including non-Change ones; after a non-Change notification
            // nothing re-subscribes, so no further notifications arrive for this person.
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    registerVacationChanged(action, personid);
                                }
                                action?.Invoke(e);
                            };
            // ExecuteScalar runs the query so the subscription is created; the returned value is
            // discarded.
            lock (_conn) cmd.ExecuteScalar();
        }
        public static void RegisterPresenceChanged(Action<SqlNotificationEventArgs> action, int person_id)
        {
            registerPresenceChanged(new WeakActionParam<SqlNotificationEventArgs>(action), person_id);
        }
        private static void registerPresenceChanged(TypedWeakAction<SqlNotificationEventArgs> action, int person_id)
        {
            SqlCommand cmd = new SqlCommand("SELECT requesttime, toareaid, activityid, note " +
                                            "FROM dbo.authentications " +
                                            "where personid = @personid and deletedwtcid is null " +
                                            "and requesttime >= @startofmonth", _conn);
            cmd.Parameters.AddWithValue("@personid", person_id);
            // Computed each time registration runs, so a re-registration after a change in a new
            // month watches from that month's start; until the next change, the subscription keeps
            // the month it was registered with.
            cmd.Parameters.AddWithValue("@startofmonth", DateTime.Today.StartOfMonth());
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    registerPresenceChanged(action,person_id);
                                }
                                // As with vacations, the callback runs for any notification type,
                                // but the subscription is renewed only on Change.
                                action?.Invoke(e);
                            };
            lock (_conn) cmd.ExecuteScalar();
        }

        public static bool TryStart(Action statechanged)
        {
            return tryStart(new WeakAction(statechanged));
        }
        /// <summary>
        /// Returns true when no csbehereglobals row has a nonzero dbstate, because ExecuteScalar
        /// returns null for an empty result. For example, rows holding only dbstate 0 give null and
        /// true, while one row with dbstate 3 gives 3 and false. The handler reacts to every
        /// notification type by calling tryStart again, which subscribes anew. It invokes
        /// statechanged only while a nonzero state remains, so the callback is not called when the
        /// state returns to zero.
        /// </summary>
        private static bool tryStart(WeakAction statechanged)
        {
            SqlCommand cmd = new SqlCommand("select dbstate from dbo.csbehereglobals where dbstate <> 0", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (!tryStart(statechanged)) // still a problem
                                {
                                    statechanged?.Invoke();
                                }
                            };
            lock (_conn) return cmd.ExecuteScalar() == null;
        }
        public static void MonitorShiftStartChanges(Action shiftschanged)
        {
            monitorShiftStartChanges(new WeakAction(shiftschanged));
        }
        /// <summary>
        /// Watches the weekday and maxfromtime columns of every shift. The new subscription is made
        /// before the callback runs, so a change made while the callback executes still produces a
        /// notification. Notification types other than Change end monitoring without calling the
        /// callback.
        /// </summary>
        public static void monitorShiftStartChanges(WeakAction shiftschanged)
        {
            SqlCommand cmd = new SqlCommand("select weekday, maxfromtime from dbo.shifts", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    monitorShiftStartChanges(shiftschanged);
                                    shiftschanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Covers module access granted through the person's own roles.
        /// </summary>
        private static void MonitorModuleAccessChanged1(int personid, WeakAction _moduleaccesschanged)
        {
            SqlCommand cmd = new SqlCommand("select rma.modulename\r\n" +
                                            "                from dbo.personroles pr \r\n" +
                                            "                join dbo.rolemoduleaccess rma on rma.roleid = pr.roleid\r\n" +
                                            "                where pr.personid = @personid", _conn);
            cmd.Parameters.AddWithValue("@personid", personid);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorModuleAccessChanged1(personid,_moduleaccesschanged);
                                    _moduleaccesschanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Covers module access granted through the roles of the person's team.
        /// </summary>
        private static void MonitorModuleAccessChanged2(int personid, WeakAction _moduleaccesschanged)
        {
            SqlCommand cmd = new SqlCommand("select rma.modulename\r\n" +
                                            "                from dbo.persons p\r\n" +
                                            "                join dbo.teamroles tr on tr.teamid = p.teamid\r\n" +
                                            "                join dbo.rolemoduleaccess rma on rma.roleid = tr.roleid\r\n" +
                                            "                where p.personid = @personid", _conn);
            cmd.Parameters.AddWithValue("@personid", personid);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorModuleAccessChanged2(personid,_moduleaccesschanged);
                                    _moduleaccesschanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Covers roles flagged everybody; the query does not use personid, which is only passed
        /// along for re-registration.
        /// </summary>
        private static void MonitorModuleAccessChanged3(int personid, WeakAction _moduleaccesschanged)
        {
            SqlCommand cmd = new SqlCommand("select rma.modulename\r\n" +
                                            "                from dbo.roles r\r\n"+
                                            "                join dbo.rolemoduleaccess rma on rma.roleid = r.roleid\r\n" +
                                            "                where r.everybody = 1", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorModuleAccessChanged3(personid,_moduleaccesschanged);
                                    _moduleaccesschanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        public static void MonitorModuleAccessChanged(int personid, Action moduleaccesschanged)
        {
            // All three subscriptions share one wrapper, so a change in any of the three sources
            // invokes the same callback. A single table change that affects more than one of the
            // queries can invoke it more than once.
            WeakAction _moduleaccesschanged = new WeakAction(moduleaccesschanged);
            MonitorModuleAccessChanged1(personid, _moduleaccesschanged);
            MonitorModuleAccessChanged2(personid, _moduleaccesschanged);
            MonitorModuleAccessChanged3(personid, _moduleaccesschanged);
        }
        /// <summary>
        /// Watches autoleaveat in csbehereglobals; the Action overload below wraps its delegate and
        /// calls this one.
        /// </summary>
        public static void MonitorAutoLeaveChanges(WeakAction autoleavechanged)
        {
            SqlCommand cmd = new SqlCommand("select autoleaveat from dbo.csbehereglobals", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorAutoLeaveChanges(autoleavechanged);
                                    autoleavechanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Watches the reporting and offline-notification flags of all controllers, not of one
        /// controller.
        /// </summary>
        public static void MonitorReportNotRespondingOrNotifyIfOffline(WeakAction reportNotRespondingChanged)
        {
            SqlCommand cmd = new SqlCommand("select controllerid, reportnotresponding, notifyifoffline from dbo.controllers", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorReportNotRespondingOrNotifyIfOffline(reportNotRespondingChanged);
                                    reportNotRespondingChanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        public static void MonitorAutoLeaveChanges(Action autoleavechanged)
        {
            MonitorAutoLeaveChanges(new WeakAction(autoleavechanged));
        }
        /// <summary>
        /// The terminal head and its buttons get separate subscriptions, each with its own wrapper
        /// around the same delegate, so a change to either table calls terminalchanged.
        /// </summary>
        public static void MonitorTerminalChanges(int terminalid, Action terminalchanged)
        {
            monitorTerminalHeadChanges(terminalid, new WeakAction(terminalchanged));
            monitorTerminalDetailChanges(terminalid, new WeakAction(terminalchanged));
        }
        /// <summary>
        /// Watches only the settings row of the given terminal.
        /// </summary>
        public static void monitorTerminalHeadChanges(int terminalid, WeakAction terminalchanged)
        {
            SqlCommand cmd = new SqlCommand("select administrationpin, openpopupbackgroundcolor, openpopupfontcolor, fontfamily from dbo.terminals where terminalid = @terminalid", _conn);
            cmd.Parameters.AddWithValue("@terminalid", terminalid);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    monitorTerminalHeadChanges(terminalid, terminalchanged);
                                    terminalchanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Watches every button row of the given terminal, so adding, removing or editing a button
        /// triggers the callback.
        /// </summary>
        public static void monitorTerminalDetailChanges(int terminalid, WeakAction terminalchanged)
        {
            SqlCommand cmd = new SqlCommand("select place, ordernr, caption, highlightbegin, highlightend, areaid, backgroundcolor, fontcolor from dbo.terminal_buttons " +
                                            "where terminalid = @terminalid", _conn);
            cmd.Parameters.AddWithValue("@terminalid", terminalid);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    monitorTerminalDetailChanges(terminalid, terminalchanged);
                                    terminalchanged.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Watches only the controller offline notification timeout column.
        /// </summary>
        public static void MonitorSomeGlobalFields(WeakAction reportGlobals)
        {
            SqlCommand cmd = new SqlCommand("select controllerofflinenotificationtimeout_secs from dbo.csbehereglobals", _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    MonitorSomeGlobalFields(reportGlobals);
                                    reportGlobals.Invoke();
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        /// <summary>
        /// Register for notifications of Sql-statements with limits
        /// 
        /// Known Restrictions:
        ///     - No derived tables
        /// </summary>
        private static void internalregisternotification(string sql, WeakActionParam<SqlNotificationEventArgs> action)
        {
            // Generic form of the registration pattern: unlike RegisterVacationChanged, the
            // callback runs only for Change notifications, and the same sql text is reused for
            // each re-registration.
            SqlCommand cmd = new SqlCommand(sql, _conn);
            SqlDependency dep = new SqlDependency(cmd);
            dep.OnChange += (sender, e) =>
                            {
                                if (e.Type == SqlNotificationType.Change)
                                {
                                    internalregisternotification(sql, action);
                                    action?.Invoke(e);
                                }
                            };
            lock (_conn) cmd.ExecuteScalar();
        }
        public static void RegisterAllVacationChanged(Action<SqlNotificationEventArgs> action)
        {
            // Also selects presauthid and has no person filter, so changes to any vacation row
            // trigger the callback.
            internalregisternotification("SELECT v.vacationid, v.persondutyid, v.datefrom, v.dateto, v.presauthid FROM dbo.vacations v",
                new WeakActionParam<SqlNotificationEventArgs>(action));
        }
        public static void RegisterVacationNotificationsChanged(Action<SqlNotificationEventArgs> action)
        {
            internalregisternotification("SELECT vacationid FROM dbo.vacationnotification",
                new WeakActionParam<SqlNotificationEventArgs>(action));
        }
        public static void RegisterShiftEndChanges(Action<SqlNotificationEventArgs> action)
        {
            // Watches shift end times, while the shift start monitor above watches maxfromtime.
            internalregisternotification("select weekday, maxtotime from dbo.shifts",
                new WeakActionParam<SqlNotificationEventArgs>(action));
        }

        public static void RegisterActionCloseShiftEndChanges(Action<SqlNotificationEventArgs> action)
        {
            // Watches the close-at-end-of-shift settings and delay hours of every activity.
            internalregisternotification("select activityid, closeatendofshift, closeatendofshift_delay_hours from dbo.activities",
                new WeakActionParam<SqlNotificationEventArgs>(action));
        }
    }
}
