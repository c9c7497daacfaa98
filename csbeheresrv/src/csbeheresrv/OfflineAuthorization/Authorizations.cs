/*
 * ForControllerSynchronized builds the tables from the database and uploads them in chunks.
 * FromControllerSynchronized pulls log blocks and writes them to the database. Both open a
 * connection through Connect and exchange messages through Request, which in turn reads replies
 * through ReadExactly. They share the per-controller lock dictionary and change state held on
 * ControllerInfo: the srv_tcp counter in Nonce, hasdata, and lastFailedSdDataDownload.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Commoncs.Utils;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Utils;

namespace csbeheresrv.OfflineAuthorization
{
    /// <summary>
    /// Moves offline data between the database and a controller over TCP, to the address and port
    /// the controller last sent UDP from: the authorization tables that let it decide alone, and
    /// the logs of what it decided. Each message is framed like a UDP one (header with digest and
    /// the srv_tcp counter, Func = Operation) and answered in the same framing. One transfer per
    /// controller at a time.
    /// </summary>
    public static class Authorizations
    {
        /// <summary>
        /// Used as both the send and the receive timeout, in milliseconds. A controller that stops
        /// answering mid-transfer makes a read or write fail after 10 s instead of blocking while
        /// the controller lock is held.
        /// </summary>
        const int TcpTimeout = 10000;
        /// <summary>
        /// This is the number of table bytes per AcceptAuths message. Each message also carries one
        /// type byte and a four-byte offset, so a payload is at most 517 bytes.
        /// </summary>
        const int ChunkSize = 512;
        /// <summary>
        /// These are size caps handed to the serializer for the interval table and for each key
        /// table, 16384 bytes each.
        /// </summary>
        const int MaxIntervalsSize = 0x4000;
        const int MaxW26KeysSize = 0x4000;
        const int MaxMIVEZOKeysSize = 0x4000;

        /// <summary>
        /// Keys are compared element by element, so two ControllerInfo objects with equal serial
        /// bytes share one lock. Entries are added and never removed.
        /// </summary>
        static readonly ConcurrentDictionary<byte[], object> locks = new ConcurrentDictionary<byte[], object>(new ArrayEqualityComparer<byte>());

        /// <summary>
        /// Uploads the tables; false when onlyifdifferent and the controller already holds them.
        /// </summary>
        public static bool ForControllerSynchronized(ControllerInfo ci, bool onlyifdifferent)
        {
            // The lock is held across the database read and the whole transfer. An upload and a
            // log download for the same controller therefore never interleave their frames or
            // their counter increments.
            lock (locks.GetOrAdd(ci.serialnr, _ => new object()))
            {
                byte[][] keys;
                byte[] intervals;
                Metadata metadata;
                // The database context is closed before connecting, so no database connection
                // stays open during the network transfer.
                using (var ctx = new CsbehereDbContext())
                    metadata = BuildTables(ctx, ci, DateTime.Now, out keys, out intervals);
                using (var client = Connect(ci))
                {
                    var stream = client.GetStream();
                    // GetAuthsHash is sent with an empty payload. If its answer equals the freshly
                    // built hash, the upload is skipped and no table is sent.
                    if (onlyifdifferent && Request(stream, ci, Operation.GetAuthsHash, new byte[0]).SequenceEqual(metadata.Hash))
                        return false;
                    // Metadata goes first, then the W26 keys, the intervals and the MIVEZO keys.
                    // keys[0] and keys[1] follow the order of the selectors passed to Serialize in
                    // BuildTables.
                    var blocks = new[]
                    {
                        (AuthDataType.MetaData, metadata.Serialize().ToArray()),
                        (AuthDataType.KeysChunk, keys[0]),
                        (AuthDataType.IntervalsChunk, intervals),
                        (AuthDataType.MIVEZOKeysChunk, keys[1]),
                    };
                    // Each block is sent at least once, even when it is empty at offset 0, and
                    // then in steps of ChunkSize. For example, 1200 bytes go out at offsets 0, 512
                    // and 1024, carrying 512, 512 and 176 bytes.
                    foreach (var (type, data) in blocks)
                        for (int offset = 0; offset == 0 || offset < data.Length; offset += ChunkSize)
                            Request(stream, ci, Operation.AcceptAuths, new[] { (byte)type }.Concat(BitConverter.GetBytes((uint)offset)).Concat(data.Skip(offset).Take(ChunkSize)).ToArray());
                    return true;
                }
            }
        }

        /// <summary>
        /// Builds the tables from the current key assignments: a key gets offline access on a door
        /// of the controller for the whole span when a role of its person lets it enter there
        /// without condition; access bound to shifts, a master or a schedule stays online only.
        /// </summary>
        internal static Metadata BuildTables(CsbehereDbContext ctx, ControllerInfo ci, DateTime now, out byte[][] keys, out byte[] intervals)
        {
            var collection = new KeyIntervalCollection(now);
            var controller = ci.FindController(ctx);
            // If the controller is not found in the database, the device list is empty and no key
            // gets an entry. The call does not fail in that case.
            var devices = controller?.authentdevices.ToList() ?? new List<authentdevice>();
            // Only keys assigned to a person are considered. A person with no roles is skipped.
            foreach (var pk in ctx.personkeys.Where(k => k.personid != null).ToList())
            {
                var roleids = pk.person.person_allroles.Select(r => r.roleid).ToArray();
                if (roleids.Length == 0) continue;
                var accessible = ctx.GetAccessibleDevices(roleids);
                // The byte that follows the first serialnr.Length bytes of keybinarydata1 is taken
                // as the door. Devices whose data is too short to hold that byte are skipped.
                foreach (var device in devices.Where(d => d.keybinarydata1 != null && d.keybinarydata1.Length > ci.serialnr.Length))
                {
                    var door = device.keybinarydata1[ci.serialnr.Length];
                    if (door != OfflineConstants.Door0Pin && door != OfflineConstants.Door1Pin) continue;
                    // Only Enter access adds an entry, and it is added with both interval bounds
                    // null.
                    if (accessible[device].Any(a => a.accesstype == (int)AreaAccessType.Enter))
                        collection.Add(pk, door, null, null);
                }
            }
            // There is one key table per code field, and each has its own cap. The interval table
            // is shared by both key tables.
            collection.Serialize(new (Func<personkey, byte[]>, int)[] { (k => k.wiegand26code, MaxW26KeysSize), (k => k.viscode, MaxMIVEZOKeysSize) }, MaxIntervalsSize, out keys, out intervals);
            return new Metadata(collection.DataEpoch, intervals, keys[0], keys[1]);
        }

        /// <summary>
        /// Downloads the logs block by block, writes them as passages and door states, and has the
        /// controller delete each block once written. A failure holds off the next automatic try.
        /// </summary>
        public static void FromControllerSynchronized(ControllerInfo ci)
        {
            lock (locks.GetOrAdd(ci.serialnr, _ => new object()))
            {
                try
                {
                    using (var client = Connect(ci))
                    {
                        var stream = client.GetStream();
                        // The same mask goes into every log request and every delete request.
                        var blocks = RequestBlockType.Authentications | RequestBlockType.DoorStates;
                        bool hasmore = true;
                        while (hasmore)
                        {
                            var reply = Request(stream, ci, Operation.AcceptAuthLogs, new SendAuthFileRequestHeader { block_type = blocks }.StructureToByteArray());
                            var header = reply.ByteArrayToStructure<AuthFileSentResponseHeader>();
                            // The controller decides when to stop: any nonzero has_more asks for
                            // another round.
                            hasmore = header.has_more != 0;
                            // A failure bit on any block aborts the whole download. Blocks that
                            // were already written and deleted stay done.
                            if ((header.block_type & ResponseBlockType.ReadingFailed_ToBeORed) != 0)
                                throw new ArduinoTCPException($"Controller {BitConverter.ToString(ci.serialnr)} could not read block {header.block_type}");
                            // The packed header is 7 bytes, so the log entries start right after
                            // it.
                            var body = reply.Skip(Marshal.SizeOf<AuthFileSentResponseHeader>()).ToArray();
                            // A fresh context is used for each block, so the writes of one block
                            // do not share a context with the next.
                            using (var ctx = new CsbehereDbContext())
                                WriteLogBlock(ctx, ci, header.block_type, body);
                            // The delete is sent only after the block has been written. If writing
                            // throws, the block is never deleted and stays on the controller.
                            Request(stream, ci, Operation.DeleteAuthLog, new DeleteAuthFileRequestHeader { block_type = blocks, file_id = header.file_id }.StructureToByteArray());
                        }
                    }
                    // This is reached only once has_more is zero and no exception was thrown.
                    ci.hasdata = false;
                }
                catch
                {
                    // Any failure, including a connect attempt with no known endpoint, records the
                    // time and then rethrows.
                    ci.lastFailedSdDataDownload = DateTime.Now;
                    throw;
                }
            }
        }

        static void WriteLogBlock(CsbehereDbContext ctx, ControllerInfo ci, ResponseBlockType type, byte[] body)
        {
            switch (type)
            {
                case ResponseBlockType.W26Authentications:
                    // The gate byte appended to the serial forms the device key data. Only bit 0
                    // of result is passed on, as a bool.
                    foreach (var e in body.InterpretAs<W26LogEntry>())
                        AuthenticationMethods.WriteWiegand26AccessAndNotify(ctx, DeviceTechId.RFID125, ci.serialnr, ci.serialnr.Concat(new[] { e.gate }).ToArray(), e.Key.ToArray(), e.Time, DateTime.Now, (e.result & 1) != 0, 0, 0, false, true);
                    break;
                case ResponseBlockType.MIVEZOAuthentications:
                    foreach (var e in body.InterpretAs<MIVEZOLogEntry>())
                        AuthenticationMethods.WriteMIVEZOAccessAndNotify(ctx, DeviceTechId.RFID125, ci.serialnr, ci.serialnr.Concat(new[] { e.gate }).ToArray(), e.viscode, e.Time, DateTime.Now, (e.result & 1) != 0, false, true);
                    break;
                case ResponseBlockType.DoorStates:
                    // Door states need the controller row. If it is missing, the block fails
                    // before anything is added.
                    var controller = ci.FindController(ctx) ?? throw new ArduinoTCPException($"Controller {BitConverter.ToString(ci.serialnr)} not in database");
                    foreach (var e in body.InterpretAs<DoorEntry>())
                        ctx.controllerdoorstates.Add(new controllerdoorstate { automated = false, dbwritetime = DateTime.Now, doorstate = (DoorState)e.state, hwwritetime = e.Time, controller = controller });
                    ctx.SaveChanges();
                    break;
                default:
                    // An unknown type throws, so the block is never deleted and stays on the
                    // controller.
                    throw new ArduinoTCPException($"Unknown block type {type}");
            }
        }

        static TcpClient Connect(ControllerInfo ci)
        {
            var endpoint = ci.ip ?? throw new ControllerNotConnectedException("Controller currently not (yet) connected to server.");
            var client = new TcpClient { ReceiveTimeout = TcpTimeout, SendTimeout = TcpTimeout };
            client.Connect(endpoint);
            return client;
        }

        /// <summary>
        /// Sends one framed message and returns the payload of the framed answer.
        /// </summary>
        static byte[] Request(NetworkStream stream, ControllerInfo ci, Operation operation, byte[] payload)
        {
            // The counter is incremented before every message, GetAuthsHash included. It lives on
            // ci, so it keeps rising across connections.
            ci.Nonce.srv_tcp++;
            // checked makes a payload over 65535 bytes throw instead of wrapping the length field.
            var header = new UDPHeader { Nonce = ci.Nonce, serialnr = ci.serialnr, Func = (byte)operation, Length = checked((ushort)payload.Length) };
            // The digest is computed over the header with digest still at its default value, then
            // stored. The header is serialized again with the digest filled in.
            header.digest = LantavexCommunicationUtils.ComputeDigestForBytes(header.StructureToByteArray().Concat(payload).ToArray());
            stream.Write(header.StructureToByteArray().Concat(payload).ToArray());

            // TCP may split the answer into pieces, so the header and the body are each read to
            // their exact size.
            var headerbytes = ReadExactly(stream, Marshal.SizeOf<UDPHeader>());
            var answerheader = headerbytes.ByteArrayToStructure<UDPHeader>();
            var answer = ReadExactly(stream, answerheader.Length);
            // The digest check covers the header and the body together.
            if (LantavexCommunicationUtils.ValidateMessage(headerbytes.Concat(answer).ToArray(), answerheader, answer) != MessageState.Valid)
                throw new ArduinoTCPException($"Invalid answer to {operation} from {BitConverter.ToString(ci.serialnr)}");
            // The answer must carry the same operation code that was sent.
            if (answerheader.Func != (byte)operation)
                throw new ArduinoTCPException($"Answer to {operation} from {BitConverter.ToString(ci.serialnr)} is {answerheader.Func}");
            return answer;
        }

        static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            // Read may return fewer bytes than asked for, so the loop keeps reading. A return of 0
            // means the controller closed the connection.
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    throw new ArduinoTCPException("Connection closed by controller");
            return buffer;
        }
    }
}
