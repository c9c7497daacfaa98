/*
 * Holds a time range truncated down to whole minutes and packs it into four bytes as two unsigned
 * 16-bit minute offsets from a caller-given epoch. Because the constructor truncates both ends,
 * the division in Serialize is exact. GetMaxDateTime gives the latest instant such an offset can
 * encode.
 */
using System;
using System.Linq;

namespace csbeheresrv.OfflineAuthorization
{
	public class AuthInterval
	{
		public DateTime From { get; }
		public DateTime To { get; }

		public static readonly long IntervalResolution = TimeSpan.FromMinutes(1).Ticks;
		public byte[] Serialize(DateTime epoch)
		{
			// checked makes an offset before the epoch, or past 65535 minutes, throw
			// OverflowException instead of wrapping; 90 minutes after the epoch becomes 90.
			byte[] SerializeDateTime(DateTime dt) => BitConverter.GetBytes(checked((ushort)((dt - epoch).Ticks / IntervalResolution)));
			var res = SerializeDateTime(From).Concat(SerializeDateTime(To)).ToArray();
			if (res.Length != 4) // bt.. Size in quint8 and QDateTime::Date == 2*quint16
				throw new InvalidOperationException("Serialized AuthInterval size wrong!");
			return res;
		}

		public AuthInterval(DateTime from, DateTime to)
		{
			// Truncates and never rounds: 10:05:59 becomes 10:05:00.
			var remainder = from.Ticks % IntervalResolution;
			if (remainder != 0)
				from = from.AddTicks(-remainder); //< Mins are not round enough.. it is not at end of interval

			var remainder2 = to.Ticks % IntervalResolution;
			if (remainder2 != 0)
				to = to.AddTicks(-remainder2); //< Mins are not round enough.. it is not at end of interval

			this.From = from;
			this.To = to;
		}

		static public DateTime GetMaxDateTime(DateTime dataEpoch)
		{
			if (dataEpoch.Ticks % IntervalResolution != 0)
				throw new ArgumentException("epocha neni dostatecne zaokrouhlena!");
			return dataEpoch.AddTicks(ushort.MaxValue * IntervalResolution);
		}

		public override bool Equals(object obj) {
			AuthInterval other = obj as AuthInterval;
			return other != null && other.From	== this.From && other.To == this.To;
		}
		public override int GetHashCode() {
			return From.GetHashCode() << 16 | (To.GetHashCode() & 0xFF);
		}

		public override string ToString() => $"[{From}, {To}]";
	}

	public class ArduinoTCPException : Exception
	{
		public ArduinoTCPException(string msg) : base(msg) { }
	}
}
