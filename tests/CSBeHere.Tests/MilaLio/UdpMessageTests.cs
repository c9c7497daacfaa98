/*
 * Checks how controller datagrams are parsed and then validated. Message builds a datagram with a
 * digest, and the theory tampers with it in two ways: it declares a wrong payload length, or it
 * flips a payload byte. The results show that the length check comes before the digest check, and
 * that parsing succeeds in all three cases. A datagram too short to hold a header is not parsed at
 * all.
 */
using System.Linq;
using Csbehere.Utils;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.MilaLio
{
    public class UdpMessageTests
    {
        // Built as the service sends: digest over the header and payload, then the header again.
        static byte[] Message(byte[] payload, int declaredLength)
        {
            var header = new UDPHeader { serialnr = new byte[] { 1, 2, 3, 4 }, Func = (byte)FUNC.HEART_BEAT, Length = (ushort)declaredLength, Nonce = new Nonce { restart = 1, ard_msg = 7 } };
            // The digest is computed before it is assigned, so it covers the header with its
            // digest field still at its default value.
            header.digest = LantavexCommunicationUtils.ComputeDigestForBytes(header.StructureToByteArray().Concat(payload).ToArray());
            return header.StructureToByteArray().Concat(payload).ToArray();
        }

        /// <summary>
        /// A declaredLength of 3 matches the three-byte payload. A value of 4 fails on length even
        /// though the digest was computed with 4 in the header. A tamperPayloadByte of -1 means no
        /// byte is flipped.
        /// </summary>
        [Theory]
        [InlineData(3, -1, MessageState.OK)]
        [InlineData(4, -1, MessageState.PayLoadWrongLength)]
        [InlineData(3, 0, MessageState.DigestIncorrect)]
        public void MessageIsValidatedByLengthThenDigest(int declaredLength, int tamperPayloadByte, MessageState expected)
        {
            var msg = Message(new byte[] { 10, 20, 30 }, declaredLength);
            // msg.Length - 3 is where the three-byte payload starts, so index 0 flips the first
            // payload byte.
            if (tamperPayloadByte >= 0)
                msg[msg.Length - 3 + tamperPayloadByte] ^= 0xFF;

            // Parsing does not judge length or digest, so it succeeds in every case, and the nonce
            // is read back unchanged.
            Assert.True(LantavexCommunicationUtils.TryParseMessage(msg, out var header, out var payload));
            Assert.Equal(7u, header.Nonce.ard_msg);
            Assert.Equal(expected, LantavexCommunicationUtils.ValidateMessage(msg, header, payload));
        }

        [Fact]
        public void DatagramShorterThanHeaderIsNotParsed()
        {
            // Ten bytes fall short of the header, so parsing fails and the payload out value stays
            // null.
            Assert.False(LantavexCommunicationUtils.TryParseMessage(new byte[10], out _, out var payload));
            Assert.Null(payload);
        }
    }
}
