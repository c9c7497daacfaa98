/*
 * Checks what the edit-presence dialog passes to the editpresence stored procedure, without a
 * database. An interceptor, active only on the test's thread, fakes connection opening and
 * closing, answers every reader command with an empty table, and records each command. Save runs
 * twice on the same presence, once untouched and once with a changed beginning and end, and the
 * procedure's parameters are compared by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Data;
using MilaLio.Modules;
using MilaLio.Utils;
using Xunit;
using ValueType = MilaLio.Modules.ValueType;

namespace CSBeHere.Tests.MilaLio
{
    public class EditPresenceTests
    {
        /// <summary>
        /// Minimal concrete dialog over one presence; the other two base arguments are fixed.
        /// </summary>
        class Dialog : EditPresenceDialogAbs
        {
            public Dialog(PersonPresence p) : base(1, p, false) { }
        }

        // Stands in for the server on the test's own thread: connections "open" without one, queries
        // answer empty and each command is kept.
        class Server : DbCommandInterceptor, IDbConnectionInterceptor
        {
            /// <summary>
            /// DbInterception registrations are process-wide; this field limits the handling to the
            /// thread that called Run, and other threads' calls pass through.
            /// </summary>
            [ThreadStatic] static Server active;
            readonly List<DbCommand> commands = new List<DbCommand>();
            readonly HashSet<DbConnection> open = new HashSet<DbConnection>();

            /// <summary>
            /// Registers the interceptor, runs the action, always unregisters it, and returns the
            /// reader commands seen.
            /// </summary>
            public static List<DbCommand> Run(Action action)
            {
                var server = new Server();
                DbInterception.Add(server);
                active = server;
                // With an ambient transaction EF enlists the connection instead of beginning a transaction on it.
                try { using (new TransactionScope()) action(); }
                finally { active = null; DbInterception.Remove(server); }
                return server.commands;
            }

            /// <summary>
            /// Raises the protected StateChange event so listeners see the connection open or close
            /// although nothing was opened.
            /// </summary>
            static void Fire(DbConnection c, ConnectionState from, ConnectionState to) =>
                typeof(DbConnection).GetMethod("OnStateChange", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new StateChangeEventArgs(from, to) });

            /// <summary>
            /// Setting Result skips execution; an empty DataTable reader returns no rows. Only
            /// reader commands are recorded, so the procedure call must go through a reader to be
            /// found.
            /// </summary>
            public override void ReaderExecuting(DbCommand c, DbCommandInterceptionContext<DbDataReader> i)
            {
                if (active != this) return;
                commands.Add(c);
                i.Result = new DataTable().CreateDataReader();
            }
            /// <summary>
            /// Opening is suppressed, and the connection is remembered so Closing and StateGetting
            /// recognise it.
            /// </summary>
            public void Opening(DbConnection c, DbConnectionInterceptionContext i)
            {
                if (active != this) return;
                i.SuppressExecution();
                open.Add(c);
                Fire(c, ConnectionState.Closed, ConnectionState.Open);
            }
            public void Closing(DbConnection c, DbConnectionInterceptionContext i)
            {
                // Connections this interceptor did not open close normally.
                if (active != this || !open.Remove(c)) return;
                i.SuppressExecution();
                Fire(c, ConnectionState.Open, ConnectionState.Closed);
            }
            /// <summary>
            /// Faked connections report Open, as their real state is still Closed.
            /// </summary>
            public void StateGetting(DbConnection c, DbConnectionInterceptionContext<ConnectionState> i) { if (active == this && open.Contains(c)) i.Result = ConnectionState.Open; }
            /// <summary>
            /// There is no real connection to enlist in the ambient transaction.
            /// </summary>
            public void EnlistingTransaction(DbConnection c, EnlistTransactionInterceptionContext i) { if (active == this) i.SuppressExecution(); }
            /// <summary>
            /// The remaining interface members do nothing.
            /// </summary>
            public void BeganTransaction(DbConnection c, BeginTransactionInterceptionContext i) { }
            public void BeginningTransaction(DbConnection c, BeginTransactionInterceptionContext i) { }
            public void Closed(DbConnection c, DbConnectionInterceptionContext i) { }
            public void ConnectionStringGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ConnectionStringGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ConnectionStringSet(DbConnection c, DbConnectionPropertyInterceptionContext<string> i) { }
            public void ConnectionStringSetting(DbConnection c, DbConnectionPropertyInterceptionContext<string> i) { }
            public void ConnectionTimeoutGetting(DbConnection c, DbConnectionInterceptionContext<int> i) { }
            public void ConnectionTimeoutGot(DbConnection c, DbConnectionInterceptionContext<int> i) { }
            public void DatabaseGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DatabaseGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DataSourceGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DataSourceGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void Disposed(DbConnection c, DbConnectionInterceptionContext i) { }
            public void Disposing(DbConnection c, DbConnectionInterceptionContext i) { }
            public void EnlistedTransaction(DbConnection c, EnlistTransactionInterceptionContext i) { }
            public void Opened(DbConnection c, DbConnectionInterceptionContext i) { }
            public void ServerVersionGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ServerVersionGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void StateGot(DbConnection c, DbConnectionInterceptionContext<ConnectionState> i) { }
        }

        static readonly DateTime Day = new DateTime(2024, 3, 4);

        // The editpresence parameters of one boundary: the stored passage, "now", the entered time.
        static object[] Boundary(Dictionary<string, object> p, string side) =>
            new[] { p[side + "authenticationid"], p[side + "current"], p[side + "time"] };

        // Original keeps the stored time, Current takes now, Other the entered time; the stored
        // passage goes along each time, as the procedure replaces it.
        [Fact]
        public void SaveHandsEditpresenceTheChosenBoundaries()
        {
            // Stored passages 11 at 8:00 and 12 at 16:00 for person 7.
            var start = new authforpresence { authenticationid = 11, personid = 7, requesttime = Day.AddHours(8) };
            var end = new authforpresence { authenticationid = 12, personid = 7, requesttime = Day.AddHours(16) };
            var presence = new PersonPresence(start, end)
            {
                Interval = new Interval(start.requesttime, end.requesttime),
                Presence = new roundedpresence { personid = 7, startauthentication = start, endauthentication = end, allauthentications = new[] { start, end } },
            };
            // Each call builds a fresh dialog inside Run, applies the choice and saves, then maps
            // the single [dbo].[editpresence] command's parameters from name to value.
            Dictionary<string, object> Save(Action<Dialog> choose) =>
                Server.Run(() => { var d = new Dialog(presence) { PersonDuty = new personduty { persondutyid = 3 } }; choose(d); d.Save(); })
                    .Single(c => c.CommandText == "[dbo].[editpresence]").Parameters.Cast<DbParameter>().ToDictionary(p => p.ParameterName, p => p.Value);

            var original = Save(d => { });
            // Beginning set to an entered 7:30, end set to the current time.
            var changed = Save(d => { d.PresenceBegining = ValueType.Other; d.OtherBeginning = Day.AddHours(7.5); d.PresenceEnd = ValueType.Current; });

            // Untouched sides pass the stored ID, current false, and a null time.
            Assert.Equal(new object[] { 11, false, DBNull.Value }, Boundary(original, "from"));
            Assert.Equal(new object[] { 12, false, DBNull.Value }, Boundary(original, "to"));
            // An entered time is passed as is, still with the stored ID 11.
            Assert.Equal(new object[] { 11, false, Day.AddHours(7.5) }, Boundary(changed, "from"));
            // Current sets the flag and leaves the time null.
            Assert.Equal(new object[] { 12, true, DBNull.Value }, Boundary(changed, "to"));
            Assert.Equal(3, original["persondutyid"]);
        }
    }
}
