/*
 * Builds the binary offline access tables and the header that describes them, and declares packed
 * layouts for log records read back. KeyIntervalCollection takes per-person, per-door time
 * intervals, groups them into IntervalGroup schedules that are merged and deduplicated, and writes
 * one shared interval table plus one sorted table of KeyEntry rows per key format. Each KeyEntry
 * points into the interval table by byte offset. When a table exceeds its size limit, the covered
 * time span is cut and the whole serialization is repeated. Metadata then hashes the resulting
 * blobs into its fixed header.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Collections.Generic;
using Lantavex.Base;

namespace csbeheresrv.OfflineAuthorization
{
    /// <summary>
    /// Header written in front of the offline tables. The hash covers the header fields and all
    /// three data blobs, so any change to keys, intervals or MIVEZO keys changes it.
    /// </summary>
    public class Metadata
    {
        /// <summary>
        /// One second in ticks, so all header times are stored in whole seconds.
        /// </summary>
        private static readonly long ClockResolution = TimeSpan.FromSeconds(1).Ticks;

        private readonly long    DataEpochS;
        private readonly uint    TargetResolution;
        private readonly ushort  KeysLength;
        private readonly ushort  IntervalsLength;
        private readonly uint    MIVEZOKeysLength;

        public byte[] Hash { get; }

        public Metadata(DateTime epoch, byte[] intervals, byte[] wiegand26keys, byte[] viskeys)
        {
            // Interval resolution expressed in seconds; a one-minute resolution would store 60.
            TargetResolution = checked((uint)(AuthInterval.IntervalResolution / ClockResolution));
            // Seconds from the device clock epoch to the data epoch; an epoch before the clock
            // epoch gives a negative value.
            DataEpochS       = (epoch - OfflineConstants.ClockEpoch).Ticks / ClockResolution;
            // The checked casts make blobs over 65535 bytes (or over uint range for MIVEZO keys)
            // throw rather than store a wrapped length.
            IntervalsLength  = checked((ushort)intervals.Length);
            KeysLength       = checked((ushort)wiegand26keys.Length);
            MIVEZOKeysLength    = checked((uint)viskeys.Length);

            using (var sha1 = SHA1.Create())
            {
                // Hash input order (epoch, resolution, key length, interval length, MIVEZO length,
                // keys, intervals, MIVEZO keys) differs from the serialized header order and must
                // stay as is for the device to verify it.
                Hash = sha1.ComputeHash(BitConverter.GetBytes(DataEpochS).Concat(BitConverter.GetBytes(TargetResolution)).Concat(BitConverter.GetBytes(KeysLength)).Concat(BitConverter.GetBytes(IntervalsLength)).Concat(BitConverter.GetBytes(MIVEZOKeysLength)).Concat(wiegand26keys).Concat(intervals).Concat(viskeys).ToArray());
            }
        }

        public IEnumerable<byte> Serialize()
        {
            // Byte layout: epoch 8, resolution 4, key length 2, interval length 2, SHA-1 hash 20,
            // MIVEZO length 4, 40 bytes in all, in the machine's byte order via BitConverter.
            return BitConverter.GetBytes(DataEpochS).Concat(BitConverter.GetBytes(TargetResolution)).Concat(BitConverter.GetBytes(KeysLength)).Concat(BitConverter.GetBytes(IntervalsLength)).Concat(Hash).Concat(BitConverter.GetBytes(MIVEZOKeysLength));
        }
    }


    public class IntervalGroup
    {
        /// <summary>
        /// Kept merged and sorted so Equals and GetHashCode see two groups covering the same time
        /// as identical.
        /// </summary>
        private readonly List<AuthInterval> MergedSortedIntervals;

        public IntervalGroup(IEnumerable<AuthInterval> intervals)
        {
            MergedSortedIntervals = MergeSortIntervals(intervals).ToList();
        }

        /// <summary>
        /// Sorts by start and folds each interval into the running one while it starts at or before
        /// the running end. For example, [1,3], [2,5], [5,6], [7,8] yield [1,6] and [7,8], because
        /// touching intervals merge too. An empty input yields nothing.
        /// </summary>
        private IEnumerable<AuthInterval> MergeSortIntervals(IEnumerable<AuthInterval> Intervals)
        {
            var sorted = Intervals.OrderBy(i => i.From).ToList();
            if (!sorted.Any())
                yield break;

            var acc_from = sorted.First().From;
            var acc_till = sorted.First().To;

            foreach (var interval in sorted)
            {
                if (interval.From <= acc_till)
                {
                    if (interval.To > acc_till)
                        acc_till = interval.To;
                }
                else
                {
                    yield return new AuthInterval(acc_from, acc_till);
                    acc_from = interval.From;
                    acc_till = interval.To;
                }
            }

            yield return new AuthInterval(acc_from, acc_till);
        }

        public IEnumerable<byte> Serialize(DateTime epoch, DateTime serializeTill)
        {
            // Intervals starting after the cut-off are dropped, while one that starts before it is
            // kept whole.
            var intervals = MergedSortedIntervals.Where(i => i.From <= serializeTill).ToList();

            // Layout is a two-byte count followed by each interval's bytes, so an empty group is
            // exactly two zero bytes, which KeyIntervalCollection checks. More than 65535
            // intervals throws.
            return BitConverter.GetBytes(checked((ushort)intervals.Count)).Concat(intervals.SelectMany(i => i.Serialize(epoch)));
        }

        public override bool Equals(object obj)
        {
            // Value equality lets identical schedules collapse to one key in the lookup and offset
            // dictionary used by KeyIntervalCollection.
            return ((IntervalGroup)obj).MergedSortedIntervals.SequenceEqual(MergedSortedIntervals);
        }

        public override int GetHashCode()
        {
            // Folds each interval's hash in order by multiply-then-xor, so equal merged lists hash
            // equally as Equals requires.
            return MergedSortedIntervals.Aggregate(-2128831035, (hash, i) => (hash * 16777619) ^ i.GetHashCode());
        }
    }

    /// <summary>
    /// One row of a key table: the key's bytes followed by offsets of the door schedules in the
    /// interval table.
    /// </summary>
    public class KeyEntry : IComparable
    {
        public byte[] KeyBytes;
        public ushort Door0Offset;
        public ushort Door1Offset;

        /// <summary>
        /// Orders byte by byte as unsigned values, the first differing byte deciding; keys of
        /// different lengths cannot be compared and throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj                == null) throw new ArgumentNullException("obj");
            if (KeyBytes.Length != ((KeyEntry)obj).KeyBytes.Length)
                throw new ArgumentException("incosistent key lengths!", "obj");

            var ke = (KeyEntry)obj;
            for (var i = 0; i < KeyBytes.Length; i++)
            {
                var cmp = KeyBytes[i].CompareTo(ke.KeyBytes[i]);
                if (cmp != 0) return cmp;
            }
            return 0;
        }

        public IEnumerable<byte> Serialize() {
            // Row size is the key length plus four bytes, the offsets in machine byte order.
            return KeyBytes.Concat(BitConverter.GetBytes(Door0Offset)).Concat(BitConverter.GetBytes(Door1Offset));
        }


        public override string ToString()
        {
            return "{ KeyBytes : 0x" + 
                BitConverter.ToString(KeyBytes) + 
                ", o0 : 0x" +  Door0Offset.ToString("X4") + 
                ", o1 : 0x" +  Door1Offset.ToString("X4") + 
                " }";
        }
    }

    public class KeyIntervalCollection
    {
        /// <summary>
        /// A single grant of one interval to one key on one door, before grouping.
        /// </summary>
        private class AuthEntry
        {
            public JalnoTro.personkey Key { get; }
            public byte Door { get; }
            public AuthInterval Interval { get; }

            public AuthEntry(JalnoTro.personkey key, byte door, AuthInterval interval)
            {
                Key = key;
                Door = door;
                Interval = interval;
            }

            public override string ToString()
            {
                return $"{Key.name}-{Door}: {Interval}";
            }
        }

        private readonly List<AuthEntry> _entries = new List<AuthEntry>();

        public DateTime DataEpoch { get; private set; }
        public DateTime MaxDateTime { get; private set; }

        // zaokrouhlit epocu na vasobek
        public KeyIntervalCollection(DateTime epochStart)
        {
            // Rounds the start down to a whole multiple of the interval resolution; with a
            // one-hour resolution 10:37 becomes 10:00.
            DataEpoch = epochStart.AddTicks( - (epochStart.Ticks % AuthInterval.IntervalResolution));
            MaxDateTime = AuthInterval.GetMaxDateTime(DataEpoch);
        }

        public void Add(JalnoTro.personkey pk, byte door, DateTime? from, DateTime? to)
        {
            // A missing start means from the epoch and a missing end means the latest time the
            // format can hold.
            var f = from ?? DataEpoch;
            var t = to ?? MaxDateTime;

            if (t < f)
                throw new ArgumentException($"to {t}({to}) lies before from {f}({from}) before correction!");
            if (t < DataEpoch)
                throw new ArgumentException($"Interval {f}-{t} lies before epoch ({DataEpoch})!","to");
            if (f < DataEpoch)
                throw new ArgumentException($"Interval {f}-{t} lies before epoch ({DataEpoch}!", "from");

            // An interval starting past the representable range is dropped silently, while one
            // ending past it is clipped below.
            if (f > MaxDateTime)
                return;

            if (t > MaxDateTime)
                t = MaxDateTime;

            if (t<f)
                throw new ArgumentException($"to {t}({to}) lies before from {f}({from}) after correction!");

            _entries.Add(new AuthEntry(pk, door, new AuthInterval(f, t)));
        }

        /// <summary>
        /// Each getter pairs a function giving a key's bytes in one format with that table's size
        /// limit in bytes. Every pass starts over from scratch with the current cut-off, and it
        /// ends only when the interval table and all key tables fit.
        /// </summary>
        public void Serialize((Func<JalnoTro.personkey, byte[]> /*key bytes*/, int /*max siz*/)[] keybytegetters, int MaxIntervalsSize, out byte[][] keys, out byte[] intervals)
        {
            // ocekavame alespon 8 dni
            // serializovat
            var serializeTill = MaxDateTime;
            keys = new byte[keybytegetters.Length][];

            while (true)
            {
                // Shrinking can repeat, and it gives up once fewer than 8 days from the epoch
                // would be covered.
                if ((serializeTill - DataEpoch).TotalDays < 8)
                    throw new ApplicationException("Cannot serialize enough days.");

                // IntervalGroups
                var IntervalGroupOffsets = new Dictionary<IntervalGroup, int>();
                var serializedIntervals = new List<byte>();

                Action<IntervalGroup> SerializeInterval = (i) =>
                {
                    IntervalGroupOffsets.Add(i, serializedIntervals.Count);
                    serializedIntervals.AddRange(i.Serialize(DataEpoch, serializeTill));
                };

                var nointervals = new IntervalGroup(Enumerable.Empty<AuthInterval>());
                // The empty schedule is written first, so it sits at offset 0 and is the target
                // for any door a key has no grant for.
                SerializeInterval(nointervals);

                if (!serializedIntervals.SequenceEqual(new byte[2])) throw new ApplicationException("nepodarilo se serializovat prazdny interval ocekavanym zpusobem");

                // Grants are grouped per key and door into one schedule, and identical schedules
                // share a single lookup key, so each distinct schedule is written once.
                var intervalgroups = _entries.GroupBy(e => (e.Key, e.Door), e => e.Interval).ToLookup(g => new IntervalGroup(g), g => g.Key);

                foreach (var g in intervalgroups)
                    SerializeInterval(g.Key);

                if (serializedIntervals.Count > MaxIntervalsSize)
                {
                    // Scales the covered span by the ratio of allowed to actual size with a 10%
                    // margin; 100 days with a 12000-byte table and a 6000-byte limit becomes 45
                    // days.
                    serializeTill = DataEpoch.AddTicks((long)((serializeTill - DataEpoch).Ticks * ((double)MaxIntervalsSize / serializedIntervals.Count) * 0.9));
                    continue; // jsme moc velky, paralelni vetev s kratsim intervalem musi mit nejvyse MaxIntervalsSize!
                }
                intervals = serializedIntervals.ToArray();

                // spoji IntervalGroup s PK
                var keyoffsets = intervalgroups
                    .SelectMany(t => t.Select(a => new { Key = a.Item1, Door = a.Item2, IntervalCollection = t.Key }))
                    .GroupBy(ke => ke.Key).Select(g => new
                    {
                        Key = g.Key,
                        Door0Offset = checked((ushort)IntervalGroupOffsets[g.SingleOrDefault(ic => ic.Door == OfflineConstants.Door0Pin)?.IntervalCollection ?? nointervals]),
                        Door1Offset = checked((ushort)IntervalGroupOffsets[g.SingleOrDefault(ic => ic.Door == OfflineConstants.Door1Pin)?.IntervalCollection ?? nointervals])
                    }).ToList();

                var shrunk = false;
                for (int i = 0; i < keybytegetters.Length; i++)
                {
                    // Pairs each key's offset record with the bytes this getter yields; Item1 is
                    // the record and Item2 the bytes.
                    var serializedKeys = keyoffsets.WhereNotNull(g => keybytegetters[i].Item1(g.Key))
                        .Select(g => new KeyEntry { KeyBytes = g.Item2, Door0Offset = g.Item1.Door0Offset, Door1Offset = g.Item1.Door1Offset })
                        .OrderBy(k => k).ToList();

                    // After sorting, two persons mapping to the same key bytes in this format are
                    // adjacent and are rejected.
                    for (int k = 1; k < serializedKeys.Count; k++)
                        if (serializedKeys[k].CompareTo(serializedKeys[k - 1]) == 0)
                            throw new Exception("Key conflict!");


                    keys[i] = serializedKeys.SelectMany(ke => ke.Serialize()).ToArray();

                    if (keys[i].Length > keybytegetters[i].Item2)
                    {
                        // Same proportional cut as for the interval table, and the break restarts
                        // the whole pass, rebuilding intervals and all key tables with the shorter
                        // span.
                        serializeTill = DataEpoch.AddTicks((long)((serializeTill - DataEpoch).Ticks * ((double)keybytegetters[i].Item2 / keys[i].Length) * 0.9));
                        shrunk = true;
                        break;
                    }

                }
                if (!shrunk)
                    break;
            }
        }
    }

    /// <summary>
    /// Packed header of 10 bytes; HasMore is a computed property and takes no space in the layout.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct LogFileHeader
    {
        public byte verison;
        public byte has_more;
        public bool HasMore => has_more != 0;

        public uint file_id;
        public uint file_size;
    }

    /// <summary>
    /// Packed record of 11 bytes: gate, three key bytes, seconds since 2000-01-01, result, and
    /// reset id.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct W26LogEntry
    {
        [MarshalAs(UnmanagedType.I1)]
        internal byte gate;

        [MarshalAs(UnmanagedType.I1)]
        private byte byte0;
        [MarshalAs(UnmanagedType.I1)]
        private byte byte1;
        [MarshalAs(UnmanagedType.I1)]
        private byte byte2;
        internal IEnumerable<byte> Key
        {
            get
            {
                // Key bytes come out in field order.
                yield return byte0;
                yield return byte1;
                yield return byte2;
            }
        }

        [MarshalAs(UnmanagedType.U4)]
        private uint time;
        internal DateTime Time => new DateTime(2000, 1, 1).AddSeconds(time);

        [MarshalAs(UnmanagedType.I1)]
        internal byte result;   // B0 for granted/denied, B1 for abs/vuz
        [MarshalAs(UnmanagedType.U2)]
        internal ushort reset_id;

        public override string ToString()
        {
            // Prints bit 0 of the result as 0 or 1 and appends abs when bit 1 is set.
            return $"0x{byte0.ToString("X2")}-{byte1.ToString("X2")}-{byte2.ToString("X2")} {Time.ToString("dd.MM.yyyy HH:mm:ss")} {result & 1}{( (result & 2) != 0 ? " abs" : "")}";
        }
    }

    /// <summary>
    /// MIVEZO log record, 14 bytes packed.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct MIVEZOLogEntry
    {
        [MarshalAs(UnmanagedType.I1)]
        internal byte gate;

        [MarshalAs(UnmanagedType.U4)]
        internal uint viscode;

        [MarshalAs(UnmanagedType.U4)]
        private uint time;
        /// <summary>
        /// Like the Wiegand record, time counts seconds from 2000-01-01.
        /// </summary>
        internal DateTime Time => new DateTime(2000,1,1).AddSeconds(time);

        [MarshalAs(UnmanagedType.I1)]
        internal byte result;   // B0 for granted/denied, B1 for abs/vuz
        [MarshalAs(UnmanagedType.U2)]
        internal ushort reset_id;

        public override string ToString()
        {
            // Same result bit rendering as the Wiegand record, with the numeric code in place of
            // key bytes.
            return $"{viscode} {Time.ToString("dd.MM.yyyy HH:mm:ss")} {result & 1}{((result & 2) != 0 ? " abs" : "")}";
        }
    }
}
