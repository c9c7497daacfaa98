/*
 * Runs three background database jobs on timers: a logout pass, closing activities at shift end,
 * and auto-leaving people whose required work is done. The constructor registers database change
 * callbacks and starts the first two jobs at once on the thread pool. Those two jobs then
 * reschedule their own one-shot timers from what the database returns, falling back to one minute
 * after an error. The work-fulfilled check runs every minute. The timers are static, so each
 * construction replaces the previous ones.
 */
using JalnoTro;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace csbeheresrv {
    class AutoLeaving {
        private static Timer t_autoleave;
        private static Timer t_shiftend;
        private static Timer t_workfulfilled;
        public AutoLeaving() {
            Csbehere.commoncs.DBStateMonitor.MonitorAutoLeaveChanges(doautoleave);
            // The timer is created with no due time, so it fires only after Change is called. It
            // must be assigned before doautoleave runs, because doautoleave reschedules it.
            t_autoleave = new Timer(_ => doautoleave());
            Task.Run(() => doautoleave());
            Csbehere.commoncs.DBStateMonitor.RegisterShiftEndChanges(_ => doautoleave_shiftend());
            Csbehere.commoncs.DBStateMonitor.RegisterActionCloseShiftEndChanges(_ => doautoleave_shiftend());
            t_shiftend = new Timer(_ => doautoleave_shiftend());
            Task.Run(() => doautoleave_shiftend());
            t_workfulfilled = new Timer(_ => checkworkfulfilled());
            // First run after 1 ms, then repeating every minute.
            t_workfulfilled.Change(TimeSpan.FromMilliseconds(1), TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// logoutall returns, through an output parameter, how long to wait before the next pass,
        /// and the timer is set as a one-shot for that wait. When the value is DBNull, the timer is
        /// left as it is and only the change callback triggers a new pass.
        /// </summary>
        private static void doautoleave() {
            try {
                var nexttestafter = new System.Data.Entity.Core.Objects.ObjectParameter("nexttestafter", typeof(DateTime));
                using(var ctx = new JalnoTro.CsbehereDbContext()) {
                    ctx.logoutall(nexttestafter);
                }
                if(nexttestafter.Value != DBNull.Value) {
                    var waittime = (TimeSpan)nexttestafter.Value;
                    // A wait outside one second to 23:59:59 is replaced by two seconds; for
                    // example, 0.5 s or 25 h both become 2 s.
                    if(waittime > new TimeSpan(23, 59, 59) || waittime < new TimeSpan(0, 0, 1)) {
                        waittime = new TimeSpan(0, 0, 2);
                    }
                    t_autoleave.Change(waittime, TimeSpan.Zero);
                }
            } catch(Exception ex) {
                // After any failure, the next attempt comes in one minute.
                t_autoleave.Change(TimeSpan.FromMinutes(1), TimeSpan.Zero);
                EventLogWriter.WriteException(ex, "autoleave timer failed: ");
                MilaLio.Logging.ExceptionLogging.LogHandledException(ex, true);
            }
        }

        /// <summary>
        /// Reads the next-check row before closing activities, in the same context, then schedules
        /// a one-shot run for the remaining time. When no row exists, the timer is not rescheduled.
        /// </summary>
        private static void doautoleave_shiftend() {
            try {
                JalnoTro.nextactivitycheck_shiftend nc;
                using(var ctx = new JalnoTro.CsbehereDbContext()) {
                    nc = ctx.nextactivitycheck_shiftend.SingleOrDefault();
                    ctx.closeactivitiesatendofshift();
                }
                if(nc != null) {
                    // A null nextcheckdatetime makes this comparison false, so it falls to the 10
                    // ms branch just like an overdue check.
                    if(nc.nextcheckdatetime > nc.curdatetime) {
                        t_shiftend.Change(nc.nextcheckdatetime.Value - nc.curdatetime, TimeSpan.Zero);
                    } else {
                        t_shiftend.Change(TimeSpan.FromMilliseconds(10), TimeSpan.Zero);
                    }
                }
            } catch(Exception ex) {
                t_shiftend.Change(TimeSpan.FromMinutes(1), TimeSpan.Zero);
                EventLogWriter.WriteException(ex, "autoleave shiftend timer failed: ");
                MilaLio.Logging.ExceptionLogging.LogHandledException(ex, true);
            }
        }

        /// <summary>
        /// Groups the person ids of states whose activity closes after enough presence, keyed by
        /// that activity's delay in hours. Each group is then checked against the calendar day that
        /// contains now minus the delay.
        /// </summary>
        private static void checkworkfulfilled() {
            try {
                using(var ctx = new JalnoTro.CsbehereDbContext()) {
                    var grouporderings = (from ps in ctx.personstates
                                          where ps.activity.closeafterenoughpresence
                                          select ps).ToLookup(ps => ps.activity.closeafterenoughpresence_delay_hours,
                                                             ps => ps.personid);
                    foreach(var grouporder in grouporderings) {
                        // Example: at 03:00 with a 5-hour delay, the limit is 22:00 on the
                        // previous day, so presence is computed from 00:00 that day to 00:00
                        // today.
                        var enoughpresencetimelimit = DateTime.Now - TimeSpan.FromHours(grouporder.Key);
                        var computestarttime = enoughpresencetimelimit.Date;
                        var computeendtime = computestarttime.AddDays(1);
                        var cinfo = new MilaLio.PresenceComputer(ctx, computestarttime, computeendtime, grouporder.ToArray());
                        foreach(var presinfo in MilaLio.Utils.PresenceUtils.computecombinedpresence_all(cinfo).Where(p2 => p2.persondutyid != null)) {
                            // Holiday and vacation entries are dropped, and the rest are sorted so
                            // that Last is the most recent presence.
                            var presences = presinfo.presence.Where(p2 => p2.holidayid == null && p2.vacationid == null).OrderBy(p2 => p2.from).ToList();
                            if(presences.Any()) {
                                var lastpresence = presences.Last();
                                // Only acts when that last presence is still open, its activity
                                // has the flag, and it began before the limit.
                                if((lastpresence.activity?.closeafterenoughpresence ?? false) && lastpresence.to == null && lastpresence.from.Value < enoughpresencetimelimit) {
                                    // Required hours are the sum of that person's shifts for the
                                    // matching duty in the computed window.
                                    var workneeded = (double)cinfo.personshifts[presinfo.personid].Where(ps => ps.persondutyid == presinfo.persondutyid.Value).Sum(s => s.hours);
                                    if(workneeded >= 0) {
                                        TimeSpan worksofar = default;
                                        foreach(var pl in presences.Where(p2 => p2.activity?.presencemode.ToBeProcessed() ?? false)) {
                                            // Counts only presences whose mode is to be processed,
                                            // each measured between the window start and the
                                            // limit.
                                            var worksofar2 = worksofar + pl.getlength(computestarttime, enoughpresencetimelimit);
                                            if(worksofar2.TotalHours > workneeded) {
                                                // The leave time is where the remaining hours run
                                                // out inside this presence. For example, with 8 h
                                                // needed and 5 h counted before a presence starting
                                                // at 13:00, the leave is written at 16:00.
                                                ctx.writepersonautoleave(presinfo.personid, (pl.from ?? computestarttime) + TimeSpan.FromHours(workneeded) - worksofar);
                                                break;
                                            } else {
                                                worksofar = worksofar2;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch(Exception ex) {
                EventLogWriter.WriteException(ex, "autoleave workfulfillided timer failed: ");
                MilaLio.Logging.ExceptionLogging.LogHandledException(ex, true);
            }
        }
    }
}
