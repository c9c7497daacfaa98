using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace csbeheresrv
{
  internal static class ELVIsHelpers
  {
    // konverze BCD hodnoty ze seznamu bajtu
    public static int BCDFromBytes(params byte[] bcds)
    {
      // Each byte adds two decimal digits. For example, 0x20,0x24 gives 2024.
      int ret = 0;
      foreach (byte bcd in bcds)
      {
        ret *= 100;
        ret += 10 * (bcd >> 4);
        ret += bcd & 0xF;
      }
      return ret;
    }

    public static byte EncodeBCDByte(byte val)
    {
      // Only correct for 0..99. For example, 45 becomes 0x45.
      return (byte)(((val / 10) << 4) + (val % 10));
    }

    public static byte[] EncodeBCD(Int32 val, int bcdcnt)
    {
      byte[] ret = new byte[bcdcnt];
      // Fills from the end so the most significant pair lands first. For example, 2024 with two
      // bytes gives 0x20,0x24.
      for (int i = bcdcnt - 1; i >= 0; i--)
      {
        ret[i] = EncodeBCDByte((byte)(val % 100));
        val /= 100;
      }
      return ret;
    }

    public static T[] SubArray<T>(this T[] data, int index, int length)
    {
      T[] ret = new T[length];
      Array.Copy(data, index, ret, 0, length);
      return ret;
    }
    // tabulka pro výpočet CRC - u VariaSys HW
    static readonly ushort[] crc_16_table = new ushort[]{
			0x0000,0xcc01,0xd801,0x1400,0xf001,0x3c00,0x2800,0xe401,
			0xa001,0x6c00,0x7800,0xb401,0x5000,0x9c01,0x8801,0x4400
		};
    // algoritmus pro výpočet CRC - převzatý z VariaSys HW programu
    public static ushort crc16(byte[] cBuffer)
    {
      // The register starts at 0x1021 rather than zero, so results only match devices using the
      // same seed.
      int sum1 = 0x1021;
      ushort ind;
      foreach (byte c in cBuffer)
      {
        // Processes the low nibble first, then the high nibble, with a 16-entry table.
        ind = crc_16_table[sum1 & 0xF];
        sum1 = (sum1 >> 4) & 0xFFF;
        sum1 = sum1 ^ ind ^ crc_16_table[c & 0xF];
        ind = crc_16_table[sum1 & 0xF];
        sum1 = (sum1 >> 4) & 0xFFF;
        sum1 = sum1 ^ ind ^ crc_16_table[(c >> 4) & 0xF];
      }
      return (ushort)sum1;
    }
    // kontrola spočítaného a uvedeného CRC
    public static bool CheckCRC(byte[] data, ushort crc)
    {
      ushort calccrc = crc16(data);
      return crc == calccrc;
    }
  }

  internal class ELVIsHeader
  {
    // zdroj zpráv jsou vždy CSBeHere servery
    public const ushort SOURCE = 0;
    // hodnota adresy, která odesílá vysílání (broadcast) na všechny adresy
    public const ushort BROADCASTTARGET = UInt16.MaxValue;
    // délka zprávy
    private byte? length;
    // adresa cílová
    public ushort target;
    // adresa zdrojová
    public ushort source;
    // typ zprávy
    private byte? packettype;
    // hodnota určující typ obsahu zprávy
    public ELVIsServiceCode servicecode;

    // konstruktor pro dekódování přijatých dat
    public ELVIsHeader(byte[] data)
    {
      length = data[0];
      // Multi-byte fields on the wire are big-endian, so the bytes are swapped before
      // BitConverter, which reads little-endian here.
      target = BitConverter.ToUInt16(new byte[] { data[2], data[1] }, 0); // BigEndian
      source = BitConverter.ToUInt16(new byte[] { data[4], data[3] }, 0); // BigEndian
      packettype = data[5];
      servicecode = (ELVIsServiceCode)data[6];
    }
    // konstruktor pro odesílané zprávy (potřebuje pouze service code a adresu cíle)
    public ELVIsHeader(ELVIsServiceCode aservicecode, ushort atarget = UInt16.MaxValue)
    {
      source = SOURCE;
      target = atarget;
      servicecode = aservicecode;
    }
  } //ELVIsHeader

  internal class ELVIsMessage
  {
    // hlavička zprávy
    private ELVIsHeader header;

    // protected - pro dekódování přijatých zpráv
    protected ELVIsMessage(byte[] data)
    {
      header = new ELVIsHeader(data);
    }

    // public - odesílaní zpráv
    public ELVIsMessage(ELVIsHeader aheader)
    {
      header = aheader;
    }

    // factory dekódování příchozí zprávy - podle servicecode rozhodne, která třída potomka to dekóduje
    public static ELVIsMessage Decode(byte[] data)
    {
      ELVIsHeader header = new ELVIsHeader(data);
      switch (header.servicecode)
      {
        case ELVIsServiceCode.RecordedPass:
          return new ELVIsRecordedPassMessage(data);
        case ELVIsServiceCode.CurrentPass:
          return new ELVIsCurrentPassMessage(data);
        default:
          return new ELVIsMessage(data);
      }
    }

    // byty 1, 2, 3 a 25 musí být kódovány pomocí 25 a následně 49, 50, 51 nebo 25
    private byte[] EncodeByte(byte b)
    {
      switch (b)
      {
        case 1: return new byte[] { 0x19, 0x31 };
        case 2: return new byte[] { 0x19, 0x32 };
        case 3: return new byte[] { 0x19, 0x33 };
        case 0x19: return new byte[] { 0x19, 0x19 };
      }
      return new byte[] { b };
    }

    // zakódování posloupnosti bytů
    private IEnumerable<byte> EncodeBytes(IEnumerable<byte> bytes)
    {
      return bytes.SelectMany(b => EncodeByte(b));
    }

    // výstupní posloupnost vygenerovaná ze všech dat zprávy
    protected List<byte> EncodeMessage(IEnumerable<byte> messagedata)
    {
      List<byte> src = new List<byte>();
      // Addresses are reversed to big-endian to match the header decoding.
      src.AddRange(BitConverter.GetBytes(header.target).Reverse());
      src.AddRange(BitConverter.GetBytes(header.source).Reverse());
      src.Add(0x3); // typ paketu
      src.Add((byte)header.servicecode);
      src.AddRange(messagedata);
      // Escaping happens before the length is added, so the length counts the escaped bytes plus
      // itself.
      List<byte> ret = EncodeBytes(src).ToList();
      // na začátek délka zakódované zprávy
      ret.Insert(0, (byte)(ret.Count + 1));
      // na konec zakódované CRC
      ret.AddRange(EncodeBytes(BitConverter.GetBytes(ELVIsHelpers.crc16(ret.ToArray())).Reverse()));
      // Byte 1 frames the start and byte 2 the end. These are why 1, 2 and 3 are escaped inside
      // the body.
      ret.Insert(0, 1);
      ret.Add(2);
      return ret;
    }

    // zpráva bez dat - zakóduje se pouze hlavička
    public virtual List<byte> AsBytes()
    {
      return EncodeMessage(Enumerable.Empty<byte>());
    }
  } //ELVIsMessage


  internal class ELVIsRecordedPassMessage : ELVIsMessage
  {
    // číslo karty
    byte[] cardnumber;
    // hodnota průchodu
    PassCode passcode;
    // čas z RTC hodin ELVIs zařízení
    DateTime timestamp;

    public ELVIsRecordedPassMessage(byte[] data)
        : base(data)
    {
      // dekódování daných dat
      cardnumber = data.SubArray(7, 5);
      passcode = (PassCode)data[12];
      // čtení hodnot v BCD s konverzí
      // rok/měsíc/den/hodina/minuta/sekunda
      timestamp = new DateTime(
          ELVIsHelpers.BCDFromBytes(data[13], data[14]),
          ELVIsHelpers.BCDFromBytes(data[15]),
          ELVIsHelpers.BCDFromBytes(data[16]),
          ELVIsHelpers.BCDFromBytes(data[17]),
          ELVIsHelpers.BCDFromBytes(data[18]),
          ELVIsHelpers.BCDFromBytes(data[19])
          );
    }
  } //ELVIsRecordedPassMessage


  internal class ELVIsCurrentPassMessage : ELVIsMessage
  {
    // hodnota průchodu
    PassCode passcode;
    // číslo karty
    byte[] cardnumber;

    public ELVIsCurrentPassMessage(byte[] data)
        : base(data)
    { // dekódování daných dat
      passcode = (PassCode)data[7];
      cardnumber = data.SubArray(8, 5);
    }
  } //ELVIsCurrentPassMessage
  // konec příchozích zpráv a začátek odesílaných zpráv

  internal class ELVIsSetRTCCurrentTimeMessage : ELVIsMessage
  {
    public ELVIsSetRTCCurrentTimeMessage(ushort atarget = ELVIsHeader.BROADCASTTARGET) :
        base(new ELVIsHeader(ELVIsServiceCode.SetRTCCurrentTime, atarget)) { }

    public override List<byte> AsBytes()
    {
      DateTime now = DateTime.Now;
      List<byte> data = new List<byte>();
      // DayOfWeek counts from 0 for Sunday.
      data.Add((byte)now.DayOfWeek);
      data.AddRange(ELVIsHelpers.EncodeBCD(now.Year, 2)); // celý rok do BCD
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)now.Month));
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)now.Day));
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)now.Hour));
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)now.Minute));
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)now.Second));
      // Hundredths of a second, 0..99, so it fits one BCD byte.
      data.Add(ELVIsHelpers.EncodeBCDByte((byte)(now.Millisecond / 10)));
      return EncodeMessage(data);
    }
  } //ELVIsSetRTCCurrentTimeMessage


  internal class ELVIsSetImmediateRFSendMessage : ELVIsMessage
  {
    public ELVIsSetImmediateRFSendMessage(ushort atarget = ELVIsHeader.BROADCASTTARGET) :
        base(new ELVIsHeader(ELVIsServiceCode.SetImmediateRFSend, atarget)) { }

    public override List<byte> AsBytes()
    {
      return EncodeMessage(new byte[] { 0x1 });
    }
  }
}
