/*
 * Tracks connected duplex clients and pushes authentication, signal, door-opening, free-text and
 * kick events back to them. OpenSession stores the caller's callback channel in a static
 * dictionary, together with a filter built once from the logged-in user. CloseSession, or a closed
 * or faulted channel, removes that entry. The static notify methods copy the matching entries
 * while holding a lock on the dictionary and then call each client outside the lock. They count a
 * failure for every call that throws and finally drop entries that have failed more than five
 * times. All service instances share the one dictionary.
 */
using Csbehere.commoncs;
using JalnoTro;
using MilaLio.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;

namespace csbeheresrv
{
    public class CSBeHereNotificationService : ICSBeHereNotificationService
    {
        /// <summary>
        /// Per-session filter whose person id, unknown-person flag and person set are fixed when
        /// the session opens. A superuser session therefore does not see persons created after it
        /// opened.
        /// </summary>
        private class CallbackInfo
        {
            public readonly string name;
            public DateTime createdat = DateTime.Now;
            /// <summary>
            /// Incremented by the notify methods each time a callback throws, and never reset. Once
            /// it exceeds 5 the entry is removed.
            /// </summary>
            public int failcount = 0;
            public readonly int? loggedpersonid;
            public readonly bool notificationsfromunknown;
            public readonly HashSet<int> notificationpersonids;

            public CallbackInfo(string aname, IdentityProvider.LoggedUserInfo aloggeduser)
            {
                name = aname;
                if (aloggeduser is IdentityProvider.NormalUser nuser)
                {
                    using (var dc = new CsbehereDbContext())
                    {
                        // Single throws if no person, or more than one person, has the logged-in
                        // nick. OpenSession then fails before the entry is added.
                        var person = dc.persons.Single(p => p.nick == nuser.loggedinnick);
                        loggedpersonid = person.personid;
                        notificationsfromunknown = person.notifications_fromunknown;
                        notificationpersonids = MilaLio.Utils.PersonUtils.GetNotificationPersonsFor(dc, person);
                    }
                }
                else if (aloggeduser is IdentityProvider.SuperUser)
                {
                    // Superusers have no person id, so the person-targeted NotifyOther never
                    // reaches them. They do receive unknown-person events and events for every
                    // person id that existed when the session opened.
                    loggedpersonid = null;
                    notificationsfromunknown = true;
                    using (var dc = new CsbehereDbContext())
                    {
                        notificationpersonids = new HashSet<int>(dc.persons.Select(p => p.personid));
                    }
                }
                else if (aloggeduser is IdentityProvider.Terminal)
                {
                    // Terminals match no authentication, signal or door-opening event and no
                    // NotifyOther call; of the shown senders only KickAll reaches them.
                    loggedpersonid = null;
                    notificationsfromunknown = false;
                    notificationpersonids = new HashSet<int>();
                }
                else
                {
                    // The exception leaves OpenSession before Callbacks.Add runs, so an
                    // unrecognised user type is never registered.
                    throw new Exception("Unsupported logged in user type");
                }
            }
        }

        /// <summary>
        /// Shared by all service instances and threads. Every read or write of the dictionary
        /// itself happens under lock on it.
        /// </summary>
        static readonly Dictionary<ICSBeHereNotificationCallback, CallbackInfo> Callbacks = new Dictionary<ICSBeHereNotificationCallback, CallbackInfo>();
        /// <summary>
        /// Static, so GetServerLifeTime measures from type initialisation. InstantiedAt below is
        /// per instance and feeds GetConnectionLifeTime.
        /// </summary>
        static DateTime CreatedAt = DateTime.Now;
        DateTime InstantiedAt = DateTime.Now;

        /// <summary>
        /// Called when the client disconnects without calling CloseSession. Remove simply returns
        /// false if the entry is already gone.
        /// </summary>
        private void CallbackChannelClosed(object sender, EventArgs e)
        {
            var cb = sender as ICSBeHereNotificationCallback;
            lock (Callbacks)
            {
                Callbacks.Remove(cb);
            }
        }
        private void CallbackChannelFaulted(object sender, EventArgs e)
        {
            var cb = sender as ICSBeHereNotificationCallback;
            lock (Callbacks)
            {
                Callbacks.Remove(cb);
            }
        }

        public void OpenSession(string name)
        {
            var cb = OperationContext.Current.GetCallbackChannel<ICSBeHereNotificationCallback>();
            // The handlers are subscribed before registration, so a client that drops later is
            // cleaned up by CallbackChannelFaulted or CallbackChannelClosed.
            OperationContext.Current.Channel.Faulted += CallbackChannelFaulted;
            OperationContext.Current.Channel.Closed += CallbackChannelClosed;
            lock (Callbacks)
            {
                // A second OpenSession on the same channel is rejected with this message instead
                // of replacing the stored filter.
                if (Callbacks.ContainsKey(cb))
                {
                    throw new Exception("callback already registered");
                }

                Callbacks.Add(cb, new CallbackInfo(name, IdentityProvider.GetLoggedInUserInfo()));
            }
        }

        public void CloseSession()
        {
            var cb = OperationContext.Current.GetCallbackChannel<ICSBeHereNotificationCallback>();
            lock (Callbacks)
            {
                // Remove returns false when the channel was never opened, or was already dropped
                // for failures or disconnection. That case is reported as an error.
                if (!Callbacks.Remove(cb))
                {
                    throw new Exception("callback was not registered");
                }
            }
        }

        public string[] CallbackInfos()
        {
            lock (Callbacks)
            {
                // Produces one line per session with its name, open time and failure count. It is
                // built under the lock so the set cannot change during enumeration.
                return Callbacks.Values.Select(cb => $"{cb.name} od {cb.createdat}, {cb.failcount}x chyboval").ToArray();
            }
        }

        public TimeSpan GetConnectionLifeTime()
        {
            return DateTime.Now.Subtract(InstantiedAt);
        }

        public TimeSpan GetServerLifeTime()
        {
            return DateTime.Now.Subtract(CreatedAt);
        }

        static void RemoveTooOftenFailedCallbacks()
        {
            lock (Callbacks)
            {
                // ToList copies the matches first, because removing from a Dictionary while
                // enumerating it throws. With the > 5 test, an entry survives five failed calls
                // and is removed after the sixth.
                foreach (var cb in Callbacks.Where(cb => cb.Value.failcount > 5).ToList())
                {
                    Callbacks.Remove(cb.Key);
                }
            }
        }

        public static void NotifyAuthentication(int authenticationid, int? personid, ICSBeHereNotificationCallback skip = null)
        {
            List<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify;
            lock (Callbacks)
            {
                // Only the selection runs under the lock, so slow clients do not block
                // OpenSession, CloseSession or other notifications. Example: personid 42 reaches
                // sessions whose set contains 42, except the skip channel. A null personid reaches
                // only sessions with notificationsfromunknown, which includes superusers and
                // excludes terminals.
                tonotify = Callbacks
                    .Where(cb => cb.Key != skip)
                    .Where(cb => personid == null && cb.Value.notificationsfromunknown ||
                                 personid != null && cb.Value.notificationpersonids.Contains(personid.Value))
                    .ToList();
            }

            foreach (var cb in tonotify)
            {
                try
                {
                    cb.Key.OnAuthentication(authenticationid);
                }
                catch
                {
                    // Any exception counts as one failure, and the loop goes on with the next
                    // client.
                    cb.Value.failcount++;
                }
            }

            // Pruning runs after every round, so it also removes entries whose failures came from
            // earlier rounds.
            RemoveTooOftenFailedCallbacks();
        }

        public static void NotifySignal(int signalid, int? personid, ICSBeHereNotificationCallback skip = null)
        {
            List<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify;
            lock (Callbacks)
            {
                // Uses the same filter as NotifyAuthentication: unknown-person signals go to
                // sessions with notificationsfromunknown, and known-person signals go to sessions
                // that list the person.
                tonotify = Callbacks
                    .Where(cb => cb.Key != skip)
                    .Where(cb => (personid == null && cb.Value.notificationsfromunknown) ||
                                 (personid != null && cb.Value.notificationpersonids.Contains(personid.Value)))
                    .ToList();
            }

            foreach (var cb in tonotify)
            {
                try
                {
                    cb.Key.OnSignal(signalid);
                }
                catch
                {
                    cb.Value.failcount++;
                }
            }

            RemoveTooOftenFailedCallbacks();
        }

        /// <summary>
        /// Delivery loop shared by both public NotifyOther overloads. The caller has already taken
        /// the snapshot under the lock.
        /// </summary>
        private static void NotifyOther(string msg, IEnumerable<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify)
        {
            foreach (var cb in tonotify)
            {
                try
                {
                    cb.Key.OnOther(msg);
                }
                catch
                {
                    cb.Value.failcount++;
                }
            }

            RemoveTooOftenFailedCallbacks();
        }

        public static void NotifyOther(string msg, ICSBeHereNotificationCallback skip = null)
        {
            List<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify;
            lock (Callbacks)
            {
                tonotify = Callbacks
                    .Where(cb => cb.Key != skip)
                    .Where(cb => cb.Value.notificationsfromunknown)
                    .ToList();
            }
            NotifyOther(msg, tonotify);
        }

        public static void NotifyOther(string msg, HashSet<int> notifypersonids)
        {
            List<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify;
            lock (Callbacks)
            {
                tonotify = Callbacks
                    .Where(cb => cb.Value.loggedpersonid != null && notifypersonids.Contains(cb.Value.loggedpersonid.Value))
                    .ToList();
            }
            NotifyOther(msg, tonotify);
        }

        public void KickAll()
        {
            List<ICSBeHereNotificationCallback> cbList;
            lock (Callbacks)
            {
                cbList = Callbacks.Keys.ToList();
            }
            // Runs on a background task, so KickAll returns before any client is called.
            // Exceptions are swallowed; they are not counted and do not remove entries.
            Task.Factory.StartNew(() =>
            {
                foreach (var cb in cbList)
                {
                    try
                    {
                        cb.OnKick();
                    }
                    catch
                    {
                    }
                }
            });
        }

        public static void NotifyDoorOpening(int dooropeningid, int? personid, ICSBeHereNotificationCallback skip = null)
        {
            List<KeyValuePair<ICSBeHereNotificationCallback, CallbackInfo>> tonotify;
            lock (Callbacks)
            {
                // Uses the same person filter and failure handling as the authentication and
                // signal notifications.
                tonotify = Callbacks
                    .Where(cb => cb.Key != skip)
                    .Where(cb => personid == null && cb.Value.notificationsfromunknown ||
                                 personid != null && cb.Value.notificationpersonids.Contains(personid.Value))
                    .ToList();
            }

            foreach (var cb in tonotify)
            {
                try
                {
                    cb.Key.OnDoorOpening(dooropeningid);
                }
                catch
                {
                    cb.Value.failcount++;
                }
            }

            RemoveTooOftenFailedCallbacks();
        }
    }
}
