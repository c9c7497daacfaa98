/*
 * Records device access and signal events in the database, then loads the stored rows and sends
 * notifications for them. Each public Write…AndNotify method checks its input and wraps one
 * context call in a delegate. The private helpers run that delegate, with one silent retry, and on
 * a second failure they log the error, notify, and then rethrow or return nulls. After a
 * successful write, ProcessPass, ProcessDoorOpen or the signal path loads each created row by its
 * returned id and notifies about it. asyncNotification decides whether notifications start on the
 * thread pool or run inline on the caller's thread.
 */
using JalnoTro;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace csbeheresrv {

    class AuthenticationMethods {

        /// <summary>
        /// When asyncNotification is true the started task is not awaited, so the caller returns at
        /// once and never sees an exception thrown by the notification; otherwise the notification
        /// runs inline and its exceptions reach the caller.
        /// </summary>
        private static void NotifyAuthentication(int authenticationid, int? personid, bool asyncNotification) {
            if(asyncNotification)
                Task.Factory.StartNew(() => CSBeHereNotificationService.NotifyAuthentication(authenticationid, personid, null));
            else
                CSBeHereNotificationService.NotifyAuthentication(authenticationid, personid, null);
        }

        /// <summary>
        /// Same inline-or-background choice as NotifyAuthentication, for door-opening rows.
        /// </summary>
        private static void NotifyDoorOpening(int dooropeningid, int? personid, bool asyncNotification) {
            if (asyncNotification)
                Task.Factory.StartNew(() => CSBeHereNotificationService.NotifyDoorOpening(dooropeningid, personid, null));
            else
                CSBeHereNotificationService.NotifyDoorOpening(dooropeningid, personid, null);
        }

        /// <summary>
        /// Same inline-or-background choice, for signal rows; unlike the other two calls, no third
        /// argument is passed.
        /// </summary>
        private static void NotifySignal(int signalid, int? personid, bool asyncNotification) {
            if (asyncNotification)
                Task.Factory.StartNew(() => CSBeHereNotificationService.NotifySignal(signalid, personid));
            else
                CSBeHereNotificationService.NotifySignal(signalid, personid);
        }

        /// <summary>
        /// Used for free-text alerts when a database write has failed twice.
        /// </summary>
        private static void NotifyOther(string msg, bool asyncNotification) {
            if (asyncNotification)
                Task.Factory.StartNew(() => CSBeHereNotificationService.NotifyOther(msg));
            else
                CSBeHereNotificationService.NotifyOther(msg);
        }

        /// <summary>
        /// Runs the write delegate up to twice: the first exception is swallowed without logging
        /// and the delegate runs again, so it must tolerate a second run. Only the second failure
        /// is logged and notified before being rethrown.
        /// </summary>
        private static (int? authenticationid, int? dooropeningid) WriteAccessWithoutProcess(Func<(int? authenticationid, int? dooropeningid)> procedureAction, bool accepted, bool asyncNotification) {
            try {
                return procedureAction();
            } catch {
                try {
                    return procedureAction();
                } catch (Exception ex) {
                    var msg_dberr = ex.Message;
                    // Walks the InnerException chain by reassigning ex, so an outer "A" wrapping
                    // an inner "B" produces "A", a newline, then "B".
                    while((ex = ex.InnerException) != null)
                        msg_dberr += Environment.NewLine + ex.Message;
                    EventLogWriter.WriteError("Could not write device access to DB: " + msg_dberr);
                    // accepted only chooses the wording of the alert; both branches log and
                    // rethrow the same way.
                    if(accepted)
                        NotifyOther("Device passed successfully by somebody, write to db failed!" + Environment.NewLine + msg_dberr, asyncNotification);
                    else
                        NotifyOther("Device access rejected, write to db failed!" + Environment.NewLine + msg_dberr, asyncNotification);
                    // A bare throw rethrows the caught exception with its stack, even though ex
                    // has been walked down to null.
                    throw;
                }
            }
        }

        /// <summary>
        /// Single throws if the returned id matches no row or several rows. The authentication is
        /// notified in every case, but pass mails start only when the access was accepted and both
        /// personid and authentdeviceid are set.
        /// </summary>
        private static authentication ProcessPass(CsbehereDbContext ctx, int authenticationid, DateTime requesttime, bool accepted, bool asyncNotification) {
            var authinfo = ctx.authentications.Single(a => a.authenticationid == authenticationid);
            NotifyAuthentication(authinfo.authenticationid, authinfo.personid, asyncNotification);
            if(accepted) {
                if(authinfo.personid != null) {
                    if(authinfo.authentdeviceid != null) {
                        var irqdevid = authinfo.authentdeviceid.Value;
                        var pid = authinfo.personid.Value;
                        // The ids are copied into locals first, so the lambda captures plain ints
                        // and not the entity. The mail task is neither awaited nor observed.
                        Task.Run(() => Mailer.SendUserPassMails(pid, irqdevid, requesttime));
                    }
                }
            }
            return authinfo;
        }

        /// <summary>
        /// Loads the door-opening row by the id the write returned and notifies with its person.
        /// Single throws if that row is missing.
        /// </summary>
        private static dooropening ProcessDoorOpen(CsbehereDbContext ctx, int dooropeningid, DateTime requesttime, bool accepted, bool asyncNotification) {
            var dooropeninfo = ctx.dooropenings.Single(a => a.dooropeningid == dooropeningid);
            NotifyDoorOpening(dooropeninfo.dooropeningid, dooropeninfo.personid, asyncNotification);
            return dooropeninfo;
        }

        /// <summary>
        /// Only the write and its retry are inside the try. Exceptions from ProcessPass or
        /// ProcessDoorOpen always propagate, whatever canthrowexception says. With
        /// canthrowexception false, a failed write returns (null, null), which looks the same as a
        /// write that produced no rows.
        /// </summary>
        private static (authentication authentication, dooropening dooropening) WriteaccessInternal(CsbehereDbContext ctx, DateTime requesttime, bool accepted, bool asyncNotification, bool canthrowexception, Func<(int? authenticationid, int? dooropeningid)> procedureAction) {
            int? authenticationid, dooropeningid;
            try {
                (authenticationid, dooropeningid) = WriteAccessWithoutProcess(procedureAction, accepted, asyncNotification);
            } catch {
                if(canthrowexception)
                    throw;
                else
                    return (null, null);
            }
            // Each id is processed on its own: a null id gives a null element, so a write can
            // yield an authentication, a door opening, both, or neither.
            return (authenticationid == null ? null : ProcessPass(ctx, authenticationid.Value, requesttime, accepted, asyncNotification),
                    dooropeningid == null ? null : ProcessDoorOpen(ctx, dooropeningid.Value, requesttime, accepted, asyncNotification));
        }
        /// <summary>
        /// Same as WriteaccessInternal but without canthrowexception, so a write that fails twice
        /// always propagates to the caller.
        /// </summary>
        private static (authentication authentication, dooropening dooropening) Writeaccess(CsbehereDbContext ctx, DateTime requesttime, bool accepted, bool asyncNotification, Func<(int? authenticationid, int? dooropeningid)> procedureAction) {
            var (authenticationid, dooropeningid) = WriteAccessWithoutProcess(procedureAction, accepted, asyncNotification);
            return (authenticationid == null ? null : ProcessPass(ctx, authenticationid.Value, requesttime, accepted, asyncNotification),
                dooropeningid == null ? null : ProcessDoorOpen(ctx, dooropeningid.Value, requesttime, accepted, asyncNotification));
        }

        /// <summary>
        /// Repeats the retry-once, log, notify pattern of WriteAccessWithoutProcess inline for
        /// signals, but a second failure either rethrows or returns null depending on
        /// canthrowexception.
        /// </summary>
        private static signal WriteSignalInternal(CsbehereDbContext ctx, DateTime requesttime, bool asyncNotification, bool canthrowexception, Func<int> procedureAction) {
            int? signalid;
            try {
                signalid = procedureAction();
            } catch {
                try {
                    signalid = procedureAction();
                } catch(Exception ex) {
                    var msg_dberr = ex.Message;
                    while((ex = ex.InnerException) != null)
                        msg_dberr += Environment.NewLine + ex.Message;
                    EventLogWriter.WriteError("Could not write device signal to DB: " + msg_dberr);
                    NotifyOther("Device signaled by somebody, write to db failed!" + Environment.NewLine + msg_dberr, asyncNotification);
                    if(canthrowexception)
                        throw;
                    else
                        return null;
                }
            }
            // Reached only after a successful write, so signalid always has a value here. The row
            // is looked up with Single and notified with its person.
            var signalinfo = ctx.signals.Single(a => a.signalid == signalid.Value);
            NotifySignal(signalinfo.signalid, signalinfo.personid, asyncNotification);
            return signalinfo;
        }

        /// <summary>
        /// The 3-byte length check runs before any database work and throws whatever
        /// canthrowexception is set to. A null array fails earlier, when .Length is read.
        /// </summary>
        public static (authentication authentication, dooropening dooropening) WriteWiegand26AccessAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, byte[] wiegand26, DateTime requesttime, DateTime responsetime, bool accepted, float meanDt, float bitStd, bool asyncNotification, bool canthrowexception) {
            if(wiegand26.Length != 3) {
                throw new ArgumentException("wrong wiegand26 length", nameof(wiegand26));
            }

            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => ctx.writewiegand26access(dtid, controllerserial, devicedata, wiegand26, accepted, requesttime, responsetime, meanDt, bitStd));
        }

        /// <summary>
        /// Same 3-byte rule as the access variant. meanDt and bitStd are passed to the write
        /// unchanged, NaN included.
        /// </summary>
        public static signal WriteWiegand26SignalAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, byte[] wiegand26, DateTime requesttime, DateTime responsetime, float meanDt, float bitStd, bool asyncNotification, bool canthrowexception) {
            if(wiegand26.Length != 3) {
                throw new ArgumentException("wrong wiegand26 length", nameof(wiegand26));
            }

            return WriteSignalInternal(ctx, requesttime, asyncNotification, canthrowexception, () => ctx.writewiegand26signal(dtid, controllerserial, devicedata, wiegand26, requesttime, responsetime, meanDt, bitStd));
        }

        /// <summary>
        /// No check on viscode; the value goes to writevisaccess as it is.
        /// </summary>
        public static (authentication authentication, dooropening dooropening) WriteMIVEZOAccessAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, uint viscode, DateTime requesttime, DateTime responsetime, bool accepted, bool asyncNotification, bool canthrowexception) {
            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => ctx.writevisaccess(dtid, controllerserial, devicedata, viscode, accepted, requesttime, responsetime));
        }
        /// <summary>
        /// Signal counterpart of the MIVEZO access write, with the same failure handling as the
        /// other signal methods.
        /// </summary>
        public static signal WriteMIVEZOSignalAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, uint viscode, DateTime requesttime, DateTime responsetime, bool asyncNotification, bool canthrowexception) {
            return WriteSignalInternal(ctx, requesttime, asyncNotification, canthrowexception, () => ctx.writevissignal(dtid, controllerserial, devicedata, viscode, requesttime, responsetime));
        }

        /// <summary>
        /// Terminal writes only yield an authentication, so the lambda fills the door-opening slot
        /// with null. Because Writeaccess always propagates write failures, the only extra failure
        /// here is a missing authentication, which becomes an ApplicationException.
        /// </summary>
        public static authentication WriteTerminalAccessAndNotify(CsbehereDbContext ctx, int terminalbuttonid, int personkeyid, DateTime requesttime, DateTime responsetime, bool accepted, bool asyncNotification) {
            return Writeaccess(ctx, requesttime, accepted, asyncNotification, () => (ctx.writeterminalaccess(terminalbuttonid, personkeyid, accepted, requesttime, responsetime), null)).authentication ?? throw new ApplicationException("no authentication created?!");
        }

        public static (authentication authentication, dooropening dooropening) WriteSWAccessAndNotify(CsbehereDbContext ctx, int authentdeviceid, AuthType authtype, int personid, DateTime requesttime, DateTime responsetime, bool accepted, bool asyncNotification, bool canthrowexception) {
            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => ctx.writeswaccess(authentdeviceid, authtype, personid, accepted, requesttime, responsetime));
        }
        /// <summary>
        /// Only the door-opening element is returned. It is null when the write failed and
        /// canthrowexception is false, or when the procedure returned no id.
        /// </summary>
        public static dooropening WriteSWDoorOpenAndNotify(CsbehereDbContext ctx, int controllerid, int? personid, DateTime requesttime, DateTime responsetime, bool accepted, bool asyncNotification, bool canthrowexception) {
            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => (null, ctx.writeswdooropen(controllerid, personid, accepted, requesttime, responsetime))).dooropening;
        }

        public static (authentication authentication, dooropening dooropening) WriteFullEMAccessAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, byte[] fullem, DateTime requesttime, DateTime responsetime, bool accepted, bool asyncNotification, bool canthrowexception) {
            // fullem must be exactly 5 bytes, checked before any database call.
            if(fullem.Length != 5) {
                throw new ArgumentException("wrong length", nameof(fullem));
            }

            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => ctx.writefullemaccess(dtid, controllerserial, devicedata, fullem, accepted, requesttime, responsetime));
        }

        /// <summary>
        /// The byte array is not length-checked here. The setactivity/activityid and setarea/areaid
        /// pairs are passed through to writefullrfidaccess unchanged.
        /// </summary>
        public static (authentication authentication, dooropening dooropening) WriteWiegandFullAccessAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, byte[] fullwiegand, DateTime requesttime, DateTime responsetime, bool accepted, float meanDt, float bitStd, bool asyncNotification, bool canthrowexception, bool setactivity, int? activityid, bool setarea, int? areaid) {
            return WriteaccessInternal(ctx, requesttime, accepted, asyncNotification, canthrowexception, () => ctx.writefullrfidaccess(dtid, controllerserial, devicedata, fullwiegand, accepted, meanDt, bitStd, requesttime, responsetime, setactivity, activityid, setarea, areaid));
        }

        public static signal WriteWiegandFullSignalAndNotify(CsbehereDbContext ctx, DeviceTechId dtid, byte[] controllerserial, byte[] devicedata, byte[] fullwiegand, DateTime requesttime, DateTime responsetime, float meanDt, float bitStd, bool asyncNotification, bool canthrowexception) {
            // Only this signal path replaces a NaN meanDt or bitStd with 0 before the write; the
            // access variant above passes them unchanged.
            return WriteSignalInternal(ctx, requesttime, asyncNotification, canthrowexception, () => ctx.writefullrfidsignal(dtid, controllerserial, devicedata, fullwiegand, requesttime, responsetime, float.IsNaN(meanDt) ? 0f : meanDt, float.IsNaN(bitStd) ? 0f : bitStd));
        }
    }
}
