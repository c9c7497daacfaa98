/*
 * A packed six-byte door record; Time reads its count as seconds since 1 January 2000.
 */
using System;
using System.Runtime.InteropServices;

namespace csbeheresrv.OfflineAuthorization {

	[Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
	struct DoorEntry {
		[MarshalAs(UnmanagedType.I1)]
		public byte state;

		[MarshalAs(UnmanagedType.I1)]
		public byte is_absolute;

		[MarshalAs(UnmanagedType.U4)]
		public uint time;

		public DateTime Time => new DateTime(2000,01,01).AddSeconds(time);
	}
}
