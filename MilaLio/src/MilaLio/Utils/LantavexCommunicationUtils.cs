/*
 * Splits datagrams into a fixed-size UDPHeader and its payload, then checks them using one
 * HMAC-SHA1 instance built in the static constructor. TryParseMessage fails only when the message
 * is shorter than the header. ValidateMessage checks the serial and digest lengths, compares the
 * declared length with the payload size, and finally compares the digest.
 */
using Csbehere.Utils;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MilaLio.Utils
{
    public static class LantavexCommunicationUtils
    {
        static LantavexCommunicationUtils()
        {
            hmacsha1 = new HMACSHA1(Encoding.ASCII.GetBytes("<hmac-key>"), true);
            UDPHeaderSize = System.Runtime.InteropServices.Marshal.SizeOf<UDPHeader>();
            // ValidateMessage compares against 20-byte digests, so any other hash size stops type
            // initialization.
            if (hmacsha1.HashSize != 160)
            {
                throw new ApplicationException("HashLength in source code invalid!");
            }
        }

        static HMACSHA1 hmacsha1;

        //UDPHeader: unsigned long serialnr + DIGEST digest + DWORD length
        static readonly int UDPHeaderSize;

        public static Byte[] ComputeDigestForBytes(Byte[] message)
        {
            // Hashes every byte after the first 20, so a 100-byte message hashes bytes 20 to 99; a
            // message shorter than 20 bytes throws.
            return hmacsha1.ComputeHash(message, 20, message.Length - 20);
        }

        public static bool TryParseMessage(byte[] message, out UDPHeader header, out byte[] payload)
        {
            //paylod=message+headerlength
            if (message.Length < UDPHeaderSize)
            {
                header = new UDPHeader();
                payload = null;
                return false;
            }
            header = NativeUtils.ByteArrayToStructure<UDPHeader>(message);
            payload = new Byte[message.Length - UDPHeaderSize];
            Array.Copy(message, UDPHeaderSize, payload, 0, payload.Length);
            return true;
        }

        public static MessageState ValidateMessage(Byte[] message, UDPHeader header, Byte[] payload)
        {
            if (header.serialnr.Length != 4)
            {
                return MessageState.SerialWrongLength;
            }

            if (header.digest.Length != 20)
            {
                return MessageState.DigestWrongLength;
            }

            if (header.Length != payload.Length)
            {
                return MessageState.PayLoadWrongLength;
            }

            if (!ComputeDigestForBytes(message).SequenceEqual(header.digest))
            {
                return MessageState.DigestIncorrect;
            }

            return MessageState.OK;
        }
    }
}
