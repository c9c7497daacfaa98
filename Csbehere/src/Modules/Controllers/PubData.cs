using System;
using System.IO;
using System.Linq;

namespace Csbehere.Arduino
{
    /// <summary>
    /// The public EEPROM block of a controller as GET_/SET_PUBEEPROM carry it, in the layout of
    /// firmware version 10: network settings, door times and buzzer signals, packed in field order
    /// (little-endian, no padding). Later firmware versions append their fields.
    /// </summary>
    public abstract class PubData
    {
        public byte version;
        public bool dhcp;
        public byte[] myip = new byte[4];
        public byte[] serverip = new byte[4];
        public ushort serverport;
        public ushort resettimeout;
        public DoorInfo Door;
        public bool isreverselock;
        public BuzzerInfo Buzzer;

        /// <summary>
        /// Firmware version whose layout this class holds.
        /// </summary>
        protected abstract byte LayoutVersion { get; }

        /// <summary>
        /// An erased EEPROM reads as all 0x00 or all 0xFF; such a block holds no settings.
        /// </summary>
        public bool valid => version != 0x00 && version != 0xFF;

        /// <summary>
        /// Makes the block writable: an erased block gets this layout's version, missing or
        /// short addresses become 0.0.0.0.
        /// </summary>
        public virtual void validate()
        {
            if (!valid) version = LayoutVersion;
            myip = Ip(myip);
            serverip = Ip(serverip);
        }

        protected static byte[] Ip(byte[] ip) => ip != null && ip.Length == 4 ? ip : new byte[4];

        /// <summary>
        /// Layout by firmware version: 10 and older, 11 (activity timeout), 12 and newer (dns,
        /// gateway, subnet). A block shorter than its layout gives an invalid (empty) block.
        /// </summary>
        public static PubData FromBytes(byte[] bytes, byte? firmwareversion = null)
        {
            byte v = firmwareversion ?? (bytes != null && bytes.Length > 0 ? bytes[0] : (byte)0);
            PubData pd = v == 11 ? new PubDataV11() : v >= 12 && v != 0xFF ? new PubDataV12() : (PubData)new PubDataV10();
            try
            {
                using (var r = new BinaryReader(new MemoryStream(bytes ?? new byte[0])))
                    pd.Read(r);
            }
            catch (EndOfStreamException)
            {
                return v == 11 ? new PubDataV11() : v >= 12 && v != 0xFF ? new PubDataV12() : (PubData)new PubDataV10();
            }
            return pd;
        }

        public byte[] ToBytes()
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms))
                Write(w);
            return ms.ToArray();
        }

        protected virtual void Read(BinaryReader r)
        {
            version = r.ReadByte();
            dhcp = r.ReadByte() != 0;
            myip = r.ReadBytes(4);
            serverip = r.ReadBytes(4);
            if (serverip.Length < 4) throw new EndOfStreamException();
            serverport = r.ReadUInt16();
            resettimeout = r.ReadUInt16();
            Door = new DoorInfo { opentime1 = r.ReadUInt16(), opentime2 = r.ReadUInt16(), opentime3 = r.ReadUInt16() };
            isreverselock = r.ReadByte() != 0;
            Buzzer = new BuzzerInfo { rejectedsignal = r.ReadByte(), allowedsignal = r.ReadByte(), corruptedsignal = r.ReadByte(), unknownsignal = r.ReadByte() };
        }

        protected virtual void Write(BinaryWriter w)
        {
            w.Write(version);
            w.Write((byte)(dhcp ? 1 : 0));
            w.Write(Ip(myip));
            w.Write(Ip(serverip));
            w.Write(serverport);
            w.Write(resettimeout);
            w.Write(Door.opentime1);
            w.Write(Door.opentime2);
            w.Write(Door.opentime3);
            w.Write((byte)(isreverselock ? 1 : 0));
            w.Write(Buzzer.rejectedsignal);
            w.Write(Buzzer.allowedsignal);
            w.Write(Buzzer.corruptedsignal);
            w.Write(Buzzer.unknownsignal);
        }

        /// <summary>
        /// A deep copy: the address arrays are not shared.
        /// </summary>
        public PubData Clone()
        {
            var c = (PubData)MemberwiseClone();
            c.CopyArrays();
            return c;
        }

        protected virtual void CopyArrays()
        {
            myip = (byte[])myip?.Clone();
            serverip = (byte[])serverip?.Clone();
        }

        public bool DataEqual(PubData other) =>
            other != null && other.GetType() == GetType() && other.ToBytes().SequenceEqual(ToBytes());
    }

    public class PubDataV10 : PubData
    {
        protected override byte LayoutVersion => 10;
    }

    public class PubDataV11 : PubDataV10
    {
        public ushort activitytimeout;
        protected override byte LayoutVersion => 11;

        protected override void Read(BinaryReader r)
        {
            base.Read(r);
            activitytimeout = r.ReadUInt16();
        }

        protected override void Write(BinaryWriter w)
        {
            base.Write(w);
            w.Write(activitytimeout);
        }
    }

    public class PubDataV12 : PubDataV11
    {
        public byte[] dns = new byte[4];
        public byte[] gateway = new byte[4];
        public byte[] subnet = new byte[4];
        protected override byte LayoutVersion => 12;

        public override void validate()
        {
            base.validate();
            dns = Ip(dns);
            gateway = Ip(gateway);
            subnet = Ip(subnet);
        }

        protected override void Read(BinaryReader r)
        {
            base.Read(r);
            dns = r.ReadBytes(4);
            gateway = r.ReadBytes(4);
            subnet = r.ReadBytes(4);
            if (subnet.Length < 4) throw new EndOfStreamException();
        }

        protected override void Write(BinaryWriter w)
        {
            base.Write(w);
            w.Write(Ip(dns));
            w.Write(Ip(gateway));
            w.Write(Ip(subnet));
        }

        protected override void CopyArrays()
        {
            base.CopyArrays();
            dns = (byte[])dns?.Clone();
            gateway = (byte[])gateway?.Clone();
            subnet = (byte[])subnet?.Clone();
        }
    }
}
