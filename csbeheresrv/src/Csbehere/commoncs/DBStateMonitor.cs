/*
 * Subscribes to SQL Server query notifications so that callers are called back when the results of
 * fixed queries change. The static constructor opens one shared connection and starts the
 * notification listener. Each Register or Monitor method then builds a command on that connection,
 * attaches a SqlDependency and executes the command under a lock on the connection, which creates
 * the subscription. A notification fires only once, so each OnChange handler builds a fresh
 * command and subscribes again before calling the callback. Callbacks are held in WeakAction or
 * WeakActionParam wrappers.
 */
using Lantavex.Base;
using JalnoTro;
using System;
using System.Data.SqlClient;

namespace Csbehere.commoncs
{
    /// <summary>
    /// This class is used to register callback methods that get called when the database server sends changed event.
    /// </summary>
    public static class DBStateMonitor
    {
        /// <summary>
        /// This one connection is shared by every subscription command and by callers of
        /// DependencyConnection. The lock (_conn) blocks around ExecuteScalar keep two commands
        /// from running on it at once, since notification handlers subscribe again from other
        /// threads.
        /// </summary>
        static SqlConnection _conn;        
        public static SqlConnection DependencyConnection { get { return _conn; } }

        /// <summary>
        /// Runs once, on first use of the class. SqlDependency.Start must run before any command
        /// with a dependency is executed. If opening or starting throws, every later use of the
        /// class throws TypeInitializationException.
        /// </summary>
        static DBStateMonitor()
        {
            _conn = new SqlConnection(CsbehereDbContext.SqlConnectionString);
            _conn.Open();
            SqlDependency.Start(CsbehereDbContext.SqlConnectionString);
        }

        public static void RegisterVacationChanged(Action<SqlNotificationEventArgs> action, Int32 personid)
        {
            registerVacationChanged(new WeakActionParam<SqlNotificationEventArgs>(action), personid);
        }

        private static void registerVacationChanged(WeakActionParam<SqlNotificationEventArgs> action, Int32 personid)
        {
            // Notification queries name their columns explicitly and use dbo-qualified table
            // names, as SQL Server query notifications require. The join limits the watch to the
            // vacations of this person's duties.
            String query = "SELECT v.vacationid, v.persondutyid, v.datefrom, v.dateto \r\n" +
                                "FROM dbo.vacations v \r\n" +
                                "join dbo.personduties pd on pd.persondutyid = v.persondutyid\r\n" +
                                "WHERE pd.personid = @personid";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@personid", personid);

            SqlDependency dependency = new SqlDependency(command);

            // Subscribes again only on Change notifications, but passes every notification to the
            // callback, so the callback also receives other types in e.Type. After a notification
            // of another type, this person's vacations are no longer watched.
            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {                
                // can't reuse the same command... :(
                if (e.Type == SqlNotificationType.Change)
                    registerVacationChanged(action, personid);
                if (action != null)
                    action.Invoke(e);
            });

            // The scalar result is discarded, because executing the command is what registers the
            // subscription with the server.
            lock (_conn)
                command.ExecuteScalar();
        }

        public static void RegisterPresenceChanged(Action<SqlNotificationEventArgs> action, Int32 person_id)
        {
            registerPresenceChanged(new WeakActionParam<SqlNotificationEventArgs>(action), person_id);
        }

        private static void registerPresenceChanged(TypedWeakAction<SqlNotificationEventArgs> action, Int32 person_id)
        {
            // Only this person's authentications that are not deleted and date from @startofmonth
            // onward are watched.
            String query = "SELECT requesttime, toareaid, activityid, note FROM dbo.authentications where personid = @personid and deletedwtcid is null and requesttime >= @startofmonth";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@personid", person_id);
            // The bound comes from DateTime.Today each time the subscription is created or
            // re-created, so it stays fixed until the next notification.
            command.Parameters.AddWithValue("@startofmonth", DateTime.Today.StartOfMonth());

            SqlDependency dependency = new SqlDependency(command);

            // Follows the same pattern as the vacation handler: it subscribes again on Change,
            // then passes every notification type to the callback.
            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                // can't reuse the same command... :(
                if (e.Type == SqlNotificationType.Change)
                    registerPresenceChanged(action, person_id);
                if (action != null)
                    action.Invoke(e);
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        /// <summary>
        /// Returns true when no dbstate row is nonzero. It also leaves a subscription in place that
        /// invokes statechanged once the state later becomes nonzero.
        /// </summary>
        public static bool TryStart(Action statechanged)
        {
            return tryStart(new WeakAction(statechanged));
        }

        private static bool tryStart(WeakAction statechanged)
        {
            String query = "select dbstate from dbo.csbehereglobals where dbstate <> 0";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                // Runs for every notification type. It re-checks and subscribes again, and calls
                // statechanged only when the check now fails. For example, if dbstate goes from 0
                // to 2, the new query returns 2, tryStart yields false and statechanged runs. If
                // it goes back to 0, tryStart yields true and nothing is called.
                if (!tryStart(statechanged))
                    if (statechanged != null)
                        statechanged.Invoke();
            });


            // ExecuteScalar returns null when the query yields no rows, so null means no row has
            // dbstate <> 0. Rows whose dbstate is NULL don't satisfy <> 0, so they also count as
            // none.
            lock (_conn)
                return command.ExecuteScalar() == null;
        }

        public static void MonitorShiftStartChanges(Action shiftschanged)
        {
            monitorShiftStartChanges(new WeakAction(shiftschanged));
        }

        /// <summary>
        /// This public overload takes an existing WeakAction. Each Change notification subscribes
        /// again with the same wrapper, then invokes it.
        /// </summary>
        public static void monitorShiftStartChanges(WeakAction shiftschanged)
        {
            String query = "select weekday, maxfromtime from dbo.shifts";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    // Subscribing again before invoking the callback means a change made while the
                    // callback runs is still caught by the new subscription.
                    monitorShiftStartChanges(shiftschanged);
                    shiftschanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        private static void MonitorModuleAccessChanged1(Int32 personid, WeakAction _moduleaccesschanged)
        {
            // Lists the modules granted to the person through the person's own roles.
            String query = @"select rma.modulename
                from dbo.personroles pr 
                join dbo.rolemoduleaccess rma on rma.roleid = pr.roleid
                where pr.personid = @personid";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@personid", personid);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    MonitorModuleAccessChanged1(personid, _moduleaccesschanged);
                    _moduleaccesschanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        private static void MonitorModuleAccessChanged2(Int32 personid, WeakAction _moduleaccesschanged)
        {
            // Lists the modules granted through the roles of the person's team.
            String query = @"select rma.modulename
                from dbo.persons p
                join dbo.teamroles tr on tr.teamid = p.teamid
                join dbo.rolemoduleaccess rma on rma.roleid = tr.roleid
                where p.personid = @personid";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@personid", personid);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    MonitorModuleAccessChanged2(personid, _moduleaccesschanged);
                    _moduleaccesschanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        private static void MonitorModuleAccessChanged3(Int32 personid, WeakAction _moduleaccesschanged)
        {
            // we do not need the personid here
            String query = @"select rma.modulename
                from dbo.roles r
                join dbo.rolemoduleaccess rma on rma.roleid = r.roleid
                where r.everybody = 1";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    // This query doesn't use personid; it is only passed along so the method can
                    // subscribe again.
                    MonitorModuleAccessChanged3(personid, _moduleaccesschanged);
                    _moduleaccesschanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        /// <summary>
        /// Watches all three ways a role can grant module access, with one shared WeakAction, so a
        /// change in any of them invokes moduleaccesschanged. Each call subscribes the
        /// everybody-roles query again, so with three persons monitored, one change there fires
        /// three callbacks.
        /// </summary>
        public static void MonitorModuleAccessChanged(Int32 personid, Action moduleaccesschanged)
        {
            var action = new WeakAction(moduleaccesschanged);
            MonitorModuleAccessChanged1(personid, action);
            MonitorModuleAccessChanged2(personid, action);
            MonitorModuleAccessChanged3(personid, action);
        }

        /// <summary>
        /// Watches dbo.csbehereglobals.autoleaveat. The Action overload further down wraps its
        /// argument and calls this method.
        /// </summary>
        public static void MonitorAutoLeaveChanges(WeakAction autoleavechanged)
        {
            String query = @"select autoleaveat from dbo.csbehereglobals";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    MonitorAutoLeaveChanges(autoleavechanged);
                    autoleavechanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        public static void MonitorReportNotRespondingOrNotifyIfOffline(WeakAction reportNotRespondingChanged)
        {
            // Watches both flags on every controller row, so a change to any controller invokes
            // the callback.
            String query = @"select controllerid, reportnotresponding, notifyifoffline from dbo.controllers";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    MonitorReportNotRespondingOrNotifyIfOffline(reportNotRespondingChanged);
                    reportNotRespondingChanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }


        public static void MonitorAutoLeaveChanges(Action autoleavechanged)
        {
            MonitorAutoLeaveChanges(new WeakAction(autoleavechanged));
        }

        /// <summary>
        /// Subscribes separately to the terminal row and to its button rows, each through its own
        /// WeakAction around the same delegate, so a change to either one calls terminalchanged.
        /// </summary>
        public static void MonitorTerminalChanges(Int32 terminalid, Action terminalchanged)
        {
            monitorTerminalHeadChanges(terminalid, new WeakAction(terminalchanged));
            monitorTerminalDetailChanges(terminalid, new WeakAction(terminalchanged));
        }

        public static void monitorTerminalHeadChanges(Int32 terminalid, WeakAction terminalchanged)
        {
            String query = @"select administrationpin, openpopupbackgroundcolor, openpopupfontcolor, fontfamily from dbo.terminals where terminalid = @terminalid";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@terminalid", terminalid);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    monitorTerminalHeadChanges(terminalid, terminalchanged);
                    terminalchanged.Invoke();
                }                    
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        public static void monitorTerminalDetailChanges(Int32 terminalid, WeakAction terminalchanged)
        {
            String query = @"select place, ordernr, caption, highlightbegin, highlightend, areaid, backgroundcolor, fontcolor from dbo.terminal_buttons where terminalid = @terminalid";

            SqlCommand command = new SqlCommand(query, _conn);

            command.Parameters.AddWithValue("@terminalid", terminalid);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    monitorTerminalDetailChanges(terminalid, terminalchanged);
                    terminalchanged.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        public static void MonitorSomeGlobalFields(WeakAction reportGlobals)
        {
            // Only the controllerofflinenotificationtimeout_secs column is selected for this
            // watch.
            String query = @"select controllerofflinenotificationtimeout_secs from dbo.csbehereglobals";

            SqlCommand command = new SqlCommand(query, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    MonitorSomeGlobalFields(reportGlobals);
                    reportGlobals.Invoke();
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        /// <summary>
        /// Shared helper for queries without parameters. It subscribes again and calls the action
        /// only on Change notifications, and checks the action for null first. The four Register
        /// methods below rely on it.
        /// </summary>
        static void internalregisternotification(String sql, WeakActionParam<SqlNotificationEventArgs> action)
        {
            SqlCommand command = new SqlCommand(sql, _conn);

            SqlDependency dependency = new SqlDependency(command);

            dependency.OnChange += new OnChangeEventHandler((sender, e) =>
            {
                if (e.Type == SqlNotificationType.Change)
                {
                    internalregisternotification(sql, action);
                    if (action != null)
                        action.Invoke(e);
                }
            });

            lock (_conn)
                command.ExecuteScalar();
        }

        public static void RegisterAllVacationChanged(Action<SqlNotificationEventArgs> action)
        {
            // Watches every vacation row, not just one person's, and also selects presauthid.
            String query = "SELECT v.vacationid, v.persondutyid, v.datefrom, v.dateto, v.presauthid FROM dbo.vacations v";

            internalregisternotification(query, new WeakActionParam<SqlNotificationEventArgs>(action));
        }

        public static void RegisterVacationNotificationsChanged(Action<SqlNotificationEventArgs> action)
        {
            String query = "SELECT vacationid FROM dbo.vacationnotification";

            internalregisternotification(query, new WeakActionParam<SqlNotificationEventArgs>(action));
        }

        public static void RegisterShiftEndChanges(Action<SqlNotificationEventArgs> action)
        {
            // Watches shift end times, the counterpart of the shift start query in
            // monitorShiftStartChanges.
            String query = "select weekday, maxtotime from dbo.shifts";

            internalregisternotification(query, new WeakActionParam<SqlNotificationEventArgs>(action));
        }


        public static void RegisterActionCloseShiftEndChanges(Action<SqlNotificationEventArgs> action)
        {
            String query = "select activityid, closeatendofshift, closeatendofshift_delay_hours from dbo.activities";

            internalregisternotification(query, new WeakActionParam<SqlNotificationEventArgs>(action));
        }
    }
}
