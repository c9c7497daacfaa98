/*
 * Holds two process-wide singletons, an in-memory store of strings per user id and a capped
 * in-memory log list, plus a helper that packs a computed presence into a Base64 token and later
 * resolves the token back to a matching presence. Both singletons create their instance lazily in
 * the Instance getter with a check, a lock and a second check, so concurrent first calls still get
 * one object. The token helpers work as a pair: ToBase64Identifier serializes the search window,
 * list position and key fields of a presence, and AssignPresence recomputes the presence list for
 * that window and accepts the entry at the stored position only if those fields still agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace PelriDor.Extensions
{
    /// <summary>
    /// Maps user ids to strings in memory for the life of the process; it is reached only through
    /// Instance because the constructor is private.
    /// </summary>
    public sealed class StorageSingleton
    {
        private readonly Dictionary<int, string> passwords = new Dictionary<int, string>();

        private StorageSingleton() { }

        private static StorageSingleton instance = null;

        private static readonly object _lock = new object();

        /// <summary>
        /// Adds or replaces the entry for userId, so a second call for the same id overwrites the
        /// first value; the dictionary itself is the lock object, shared with GetPassword.
        /// </summary>
        public void AddPassword(int userId, string password)
        {
            lock (passwords)
            {
                if (passwords.ContainsKey(userId))
                {
                    passwords[userId] = password;
                }
                else
                {
                    passwords.Add(userId, password);
                }
            }
        }

        public string GetPassword(int userId)
        {
            string password;
            lock (passwords)
            {
                // TryGetValue leaves password null when the id has no entry, so callers get null
                // rather than an exception.
                passwords.TryGetValue(userId, out password);
            }

            return password;
        }

        public static StorageSingleton Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_lock)
                    {
                        // The second null check inside the lock stops two threads that both passed
                        // the outer check from each creating an instance.
                        if (instance == null)
                        {
                            instance = new StorageSingleton();
                        }
                    }
                }
                return instance;
            }
        }
    }



    /// <summary>
    /// Keeps the most recent log strings in memory; the list grows past 2100 entries and is then
    /// cut back to the newest 1900.
    /// </summary>
    public sealed class LogSingleton
    {
        private LogSingleton() {
            loggers = new System.Collections.Generic.SynchronizedCollection<string>();
        }
        
        private static LogSingleton instance = null;

        private static readonly object _lock = new object();

        private System.Collections.Generic.SynchronizedCollection<string> loggers;

        public void AddLog(string log)
        {
            // Uses the same static lock as Instance, so adding, trimming and first creation never
            // overlap.
            lock (_lock)
            {
                loggers.Add(log);
                if (loggers.Count > 2100)
                {
                    // Example: at 2101 entries Skip(2101 - 1900 = 201) drops the 201 oldest and
                    // keeps the last 1900 in a new collection with its own sync root; Math.Max
                    // keeps the skip count from going negative.
                    loggers = new System.Collections.Generic.SynchronizedCollection<string>(new object(), loggers.Skip(Math.Max(0, loggers.Count() - 1900)));
                }
            }
        }

        /// <summary>
        /// Returns the live collection, not a copy; after a trim, a reference obtained earlier
        /// still points at the old collection and no longer receives new entries.
        /// </summary>
        public System.Collections.Generic.SynchronizedCollection<string> GetLogs()
        {
            return loggers;
        }

        public static LogSingleton Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_lock)
                    {
                        if (instance == null)
                        {
                            instance = new LogSingleton();
                        }
                    }
                }
                return instance;
            }
        }
    }

    public class PresenceIdentifier
    {
        /// <summary>
        /// Snapshot of one presence inside a search window: the window bounds and list index locate
        /// it, and the start time, open flag, activity id and area id confirm that it is still the
        /// same presence.
        /// </summary>
        [Serializable]
        public class PIData
        {
            public DateTime SearchStart { get; }
            public DateTime SearchEnd { get; }
            public int Index { get; }
            public DateTime PresenceStart { get; }
            public bool IsOpen { get; }
            public int? ActivityId { get; }
            public int? AreaId { get; }

            public PIData(MilaLio.Data.PersonPresence presnece, int index, DateTime searchStart, DateTime searchEnd)
            {
                SearchStart = searchStart;
                SearchEnd = searchEnd;
                Index = index;
                PresenceStart = presnece.Interval.From;
                IsOpen = presnece.IsOpen;
                ActivityId = presnece.Activity?.activityid;
                AreaId = presnece.Area?.areaid;
            }

            /// <summary>
            /// Must read the fields in exactly the order WriteTo writes them, or existing tokens no
            /// longer decode.
            /// </summary>
            private PIData(System.IO.BinaryReader reader)
            {
                SearchStart = DateTime.FromBinary(reader.ReadInt64());
                SearchEnd = DateTime.FromBinary(reader.ReadInt64());
                Index = reader.ReadInt32();
                PresenceStart = DateTime.FromBinary(reader.ReadInt64());
                IsOpen = reader.ReadBoolean();
                // A false flag means no value was written, so the Int32 read is skipped and the id
                // stays null.
                ActivityId = reader.ReadBoolean() ? reader.ReadInt32() : (int?)null;
                AreaId = reader.ReadBoolean() ? reader.ReadInt32() : (int?)null;
            }

            /// <summary>
            /// Layout: SearchStart and SearchEnd as Int64 from ToBinary, Index as Int32,
            /// PresenceStart as Int64, IsOpen as bool, then for each nullable id a bool flag
            /// followed by the Int32 only when the flag is true.
            /// </summary>
            public void WriteTo(System.IO.BinaryWriter writer)
            {
                writer.Write(SearchStart.ToBinary());
                writer.Write(SearchEnd.ToBinary());
                writer.Write(Index);
                writer.Write(PresenceStart.ToBinary());
                writer.Write(IsOpen);
                writer.Write(ActivityId.HasValue);
                if (ActivityId.HasValue)
                    writer.Write(ActivityId.Value);
                writer.Write(AreaId.HasValue);
                if (AreaId.HasValue)
                    writer.Write(AreaId.Value);
            }

            public static PIData ReadFrom(System.IO.BinaryReader reader)
            {
                return new PIData(reader);
            }
        }

        public static string ToBase64Identifier(MilaLio.Data.PersonPresence presnece, int index, DateTime searchStart, DateTime searchEnd)
        {
            using (var ms = new System.IO.MemoryStream())
            using (var writer = new System.IO.BinaryWriter(ms))
            {
                new PIData(presnece, index, searchStart, searchEnd).WriteTo(writer);
                // Flush pushes any buffered bytes into the stream before ToArray copies them out.
                writer.Flush();
                return Convert.ToBase64String(ms.ToArray());

            }
        }

        public static MilaLio.Data.PersonPresence AssignPresence(string base64String, JalnoTro.CsbehereDbContext dbc, int userId)
        {
            // Invalid Base64 throws FormatException and a truncated token makes the reader throw
            // EndOfStreamException; neither is caught here.
            byte[] bytes = Convert.FromBase64String(base64String);
            PIData pd;
            using (var ms2 = new System.IO.MemoryStream(bytes, 0, bytes.Length))
            {
                ms2.Write(bytes, 0, bytes.Length);
                ms2.Position = 0;
                using (var reader = new System.IO.BinaryReader(ms2))
                {
                    pd = PIData.ReadFrom(reader);
                }
            }
            if (pd != null)
            {
                // Recomputes presences and pauses for this one user over the stored window; the
                // result is null when the user is not in the output.
                List<MilaLio.Data.PersonPresence> presence = MilaLio.Utils.PresenceUtils.FindPresenceAndPauses(new MilaLio.PresenceComputer(dbc, pd.SearchStart, pd.SearchEnd, new int[] { userId })).FirstOrDefault(x => x.Person.personid == userId)?.Presence;

                if (presence != null)
                {
                    // The index must still be in range, e.g. Index 3 needs at least 4 entries;
                    // otherwise the token counts as stale and null is returned.
                    if (presence.Count > pd.Index)
                    {
                        MilaLio.Data.PersonPresence comparePresence = presence[pd.Index];
                        // All four stored fields must match, so if the list shifted and another
                        // presence now sits at that index, the result is null rather than the
                        // wrong presence.
                        if (pd.IsOpen == comparePresence.IsOpen && pd.PresenceStart == comparePresence.Interval.From && pd.ActivityId == comparePresence.Activity?.activityid && pd.AreaId == comparePresence.Area?.areaid)
                        {
                            return comparePresence;
                        }
                    }
                }
            }
            return null;
        }
    }
}
