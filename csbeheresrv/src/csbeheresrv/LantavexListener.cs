/*
 * Receives UDP datagrams from door controllers, checks and dispatches them, and sends framed
 * replies and requests back over the same socket. ProcessData parses and validates each datagram
 * and records the sender in controllerinfos under its serial number. It then rejects stale or
 * repeated messages with NonceTest and branches on the function code: heartbeats drive time sync
 * and state updates, chip readings are checked against the database and answered with a result
 * code, and door states and faults are stored. Blocking requests go through SendBytesAndWait,
 * which registers a WaitingForReply in waitings that a later reply handled by ProcessData
 * completes. Every outgoing message is built by PrepareDataForSend, which advances the
 * controller's server counter and computes a digest.
 */
using JalnoTro;
using Csbehere.Arduino;
using Csbehere.Utils;
using csbeheresrv.OfflineAuthorization;
using Lantavex.Base;
using MilaLio.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Commoncs.Utils;
using System.Reflection;
using System.Text;
using System.Net.Http;
using System.Net.Mail;
using MilaLio;

namespace csbeheresrv
{
    class LantavexListener
    {
        /// <summary>
        /// Result codes carried in RESULT_CODE messages in both directions. The server sends
        /// WORKED, SIGNAL or UNKNOWN as its answer to a chip reading. In a controller's
        /// RESULT_CODE, ReceivedResponse maps WORKED, FAILED and UNKNOWN to the waiting request's
        /// outcome; any other value makes ProcessData throw.
        /// </summary>
        const byte URESP_UNKNOWN = 0;
        const byte URESP_WORKED = 1;
        const byte URESP_FAILED = 2;
        const byte URESP_SIGNAL = 3;

        /// <summary>
        /// Bit flags that a heartbeat may combine in its type byte. ProcessData tests each bit
        /// separately, and bits 0x04 and 0x08 together form the SD state value.
        /// </summary>
        public const byte
        HBTYPE_NORMAL = 0x00,
        HBTYPE_RESET = 0x01,
        HBTYPE_HASDATA = 0x02,
        HBTYPE_SDFAILED = 0x04,
        HBTYPE_SDINITIALIZED = 0x08,
        HBTYPE_SDWRITEFAILED = 0x10,
        HBTYPE_ISVIS = 0x20;

        /// <summary>
        /// One socket serves all controllers: it receives every datagram and also carries every
        /// reply and request, so replies leave from the port the controllers send to.
        /// </summary>
        readonly UdpClient listener;

        /// <summary>
        /// Per-controller state keyed by serial number bytes. Lookups use the comparer passed in,
        /// because each parsed header and each caller supplies its own array instance for the same
        /// serial number. Entries are created either by the first valid message or by
        /// UpdateControllerInfos, and they are never removed here.
        /// </summary>
        readonly ConcurrentDictionary<byte[], ControllerInfo> controllerinfos = new ConcurrentDictionary<byte[], ControllerInfo>(new ArrayEqualityComparer<byte>());
        /// <summary>
        /// At most one outstanding blocking request per controller: SendBytesAndWait adds the entry
        /// before sending and removes it in its finally block. ReceivedResponse and the default
        /// branch of ProcessData look it up to hand over the reply.
        /// </summary>
        readonly ConcurrentDictionary<byte[], WaitingForReply> waitings = new ConcurrentDictionary<byte[], WaitingForReply>(new ArrayEqualityComparer<byte>());

        internal LantavexListener(IPEndPoint endPoint)
        {
            listener = new UdpClient(endPoint);
        }


        /// <summary>
        /// Each call awaits exactly one datagram. ProcessData takes such a result together with its
        /// sender address.
        /// </summary>
        public Task<UdpReceiveResult> ReceiveData() => listener.ReceiveAsync();
        internal enum NonceTestResult
        {
            OK,
            Duplicate,
            TooOld
        }

        /// <summary>
        /// Worked example, with a stored restart of 3 and ard_msg of 10. An incoming restart 3 with
        /// ard_msg 11 gives OK and stores 11, ard_msg 10 gives Duplicate, and ard_msg 9 or restart
        /// 2 gives TooOld. An incoming restart 4 with ard_msg 1 starts a new epoch: both server
        /// counters are reset to 0 before being raised to the incoming values.
        /// </summary>
        static internal NonceTestResult NonceTest(ControllerInfo controllerInfo, Nonce nonce)
        {

            // An older restart counter means the message predates the controller's latest reboot,
            // so it is refused whatever its message counter.
            if (controllerInfo.Nonce.restart > nonce.restart) return NonceTestResult.TooOld;
            if (controllerInfo.Nonce.restart < nonce.restart)
            {
                controllerInfo.Nonce.restart = nonce.restart;
                controllerInfo.Nonce.srv_tcp = controllerInfo.Nonce.srv_udp = 0;
                controllerInfo.Nonce.ard_msg = nonce.ard_msg;
            }
            else if (controllerInfo.Nonce.ard_msg < nonce.ard_msg) { }
            else if (controllerInfo.Nonce.ard_msg > nonce.ard_msg) return NonceTestResult.TooOld;
            else return NonceTestResult.Duplicate;

            // On OK, each stored counter only grows. Taking the maximum with the incoming srv_tcp
            // and srv_udp lets the server catch up when the controller has seen more server
            // messages than this instance counted.
            controllerInfo.Nonce.ard_msg = Math.Max(nonce.ard_msg, controllerInfo.Nonce.ard_msg);
            controllerInfo.Nonce.srv_tcp = Math.Max(nonce.srv_tcp, controllerInfo.Nonce.srv_tcp);
            controllerInfo.Nonce.srv_udp = Math.Max(nonce.srv_udp, controllerInfo.Nonce.srv_udp);
            return NonceTestResult.OK;
        }

        public async Task ProcessData(UdpReceiveResult data)
        {
            // Captured before any awaits, so access and signal records carry the time the message
            // arrived rather than the time the database write runs.
            DateTime requesttime = DateTime.Now;
            ControllerInfo ci;
            UDPHeader header;
            byte[] payload;
            // Structural parsing comes first; anything that cannot be split into header and
            // payload is logged as invalid and dropped without touching controller state.
            if (!LantavexCommunicationUtils.TryParseMessage(data.Buffer, out header, out payload))
            {
                LantavexCommunicationLogging.ReportDiscardedMessage(data.RemoteEndPoint.Address.GetAddressBytes(), data.Buffer, MsgDiscardReason.InvalidMessage);
                return;
            }
            // Digest, length and header checks run before the controller is looked up, so a forged
            // or damaged datagram never creates a controllerinfos entry or moves its address.
            switch (LantavexCommunicationUtils.ValidateMessage(data.Buffer, header, payload))
            {
                case MessageState.InvalidHeader:
                case MessageState.InvalidLength:
                case MessageState.InvalidDigest:
                    LantavexCommunicationLogging.ReportDiscardedMessage(data.RemoteEndPoint.Address.GetAddressBytes(), data.Buffer, MsgDiscardReason.InvalidMessage);
                    return;
                case MessageState.Duplicate:
                    LantavexCommunicationLogging.ReportDiscardedMessage(data.RemoteEndPoint.Address.GetAddressBytes(), data.Buffer, MsgDiscardReason.MessageDuplicated);
                    return;
                case MessageState.Valid:
                    break;
                default: throw new InvalidOperationException("incorrect parse result");
            }

            // The first valid message from an unknown serial number creates its entry using the
            // sender's address.
            ci = controllerinfos.GetOrAdd(header.serialnr, cid => new ControllerInfo(data.RemoteEndPoint, cid));
            // The address is overwritten on every valid message before the nonce check, so even a
            // message later refused as too old redirects replies to the address it came from.
            ci.ip = data.RemoteEndPoint;

            // Only OK continues to dispatch. TooOld is logged as a discarded message, while
            // Duplicate is dropped silently because the same message was already handled.
            switch (NonceTest(ci, header.Nonce))
            {
                case NonceTestResult.TooOld: LantavexCommunicationLogging.ReportDiscardedMessage(data.RemoteEndPoint.Address.GetAddressBytes(), data.Buffer, MsgDiscardReason.ValidMessage); return;
                case NonceTestResult.Duplicate: return;
                default: throw new ApplicationException("unexpected nonce test result");
                case NonceTestResult.OK:
                    {
                        if (header.Nonce.restart > ci.Nonce.restart)
                        {
                            ci.Nonce.srv_tcp = ci.Nonce.srv_udp = ci.Nonce.ard_msg = 0;
                            ci.Nonce.restart = header.Nonce.restart;
                        }

                        // Marks the controller as alive; these values are written only after a
                        // message has passed the nonce check.
                        ci.lastmsgtime = requesttime;
                        ci.IsResponding_Lantavex = ci.IsResponding_Mail = true;

                        switch ((FUNC)header.Func)
                        {
                            case FUNC.HEART_BEAT:
                                {
                                    // Time sync counts from the same fixed epoch used to decode
                                    // fault times. For example, an instant 65.25 seconds after
                                    // that epoch sends current_time 65 and fraction_ms 250.
                                    var timesync = DateTime.Now;
                                    var t1 = SendStructAsync(ci, (byte)FUNC.TIME_SYNC, new TimeSyncPacket
                                    {
                                        current_time = (uint)(timesync - new DateTime(2000, 1, 1)).TotalSeconds,
                                        fraction_ms = (uint)timesync.Millisecond
                                    });
                                    // Door open intervals are pushed on every heartbeat without
                                    // registering a wait. If the controller answers UNKNOWN, the
                                    // RESULT_CODE branch marks the feature unsupported instead of
                                    // passing the reply to ReceivedResponse.
                                    var t2 = SendStructAsync(ci, (byte)FUNC.DOOR_OPEN_INTERVALS, ci.GetOpenDoorIntervals());
                                    var heartbeat = payload.ByteArrayToStructure<HeartBeatReq>();
                                    // Masking with 0b1100 keeps only HBTYPE_SDFAILED and
                                    // HBTYPE_SDINITIALIZED, and the remaining value is read as the
                                    // SD state enum.
                                    ci.sdstate = (ArduinoSdState)(byte)(heartbeat.type & 0b1100);
                                    ci.hasdata = (heartbeat.type & HBTYPE_HASDATA) != 0;
                                    ci.isvis = (heartbeat.type & HBTYPE_ISVIS) != 0;

                                    // An SD state other than Initialized or Unknown leads to a
                                    // mail attempt, which TryReportMissingSD limits to one per
                                    // controller per day.
                                    if (ci.sdstate != ArduinoSdState.Initialized && ci.sdstate != ArduinoSdState.Unknown) TryReportMissingSD(ci);


                                    // When the reset flag is set, the wakeup write runs alongside
                                    // both sends. Its exception is logged by the continuation
                                    // instead of faulting Task.WhenAll.
                                    if ((heartbeat.type & HBTYPE_RESET) != 0)
                                        await Task.WhenAll(
                                            t1,
                                            t2,
                                            Task.Run(() =>
                                            {
                                                using (var context = new CsbehereDbContext())
                                                    context.writecontrollerwakeup(header.serialnr);
                                            }).ContinueWith(t => { if (t.IsFaulted) EventLogWriter.WriteError(t.Exception.ToString()); }));
                                    else
                                        await Task.WhenAll(t1, t2);

                                    // Pending controller data is fetched only when the last failed
                                    // download is more than five minutes old, which throttles
                                    // retries after a failure.
                                    if ((heartbeat.type & HBTYPE_HASDATA) != 0 && ci.lastFailedSdDataDownload < DateTime.Now.AddMinutes(-5))
                                    {
                                        Authorizations.FromControllerSynchronized(ci);
                                    }
                                    using (var context = new CsbehereDbContext())
                                    {
                                        var controller = context.controllers.SingleOrDefault(c => c.serialnr == ci.serialnr);
                                        // Buzzer signals are pushed only when the stored
                                        // controller row flags them as changed. The current public
                                        // data is read first, so only the four signal fields are
                                        // replaced and the other fields are written back as read.
                                        if (controller != null && controller.signalsdirty.NotNullDefault())
                                        {
                                            var globalcfg = context.csbehereglobals.Single();
                                            var pubdata = GetPublicData(ci.serialnr);
                                            if (pubdata.valid)
                                            {
                                                pubdata.Buzzer.allowedsignal = globalcfg.successsignal;
                                                pubdata.Buzzer.rejectedsignal = globalcfg.failuresignal;
                                                pubdata.Buzzer.corruptedsignal = globalcfg.corruptedsignal;
                                                pubdata.Buzzer.unknownsignal = globalcfg.unknownsignal;
                                                try
                                                {
                                                    // This write and the read in GetPublicData both
                                                    // block until the controller replies or the request
                                                    // times out. The flag is cleared only if the write
                                                    // succeeds, so a failed push is retried on a later
                                                    // heartbeat; SaveChanges then persists the cleared
                                                    // flag.
                                                    SetPublicDataBytes(ci.serialnr, pubdata.StructureToByteArray());
                                                    controller.signalsdirty = false;
                                                }
                                                catch (ArduinoCommunicationException ex)
                                                {
                                                    EventLogWriter.WriteError($"Syncing signals/sounds with arduino {string.Join("-", ci.serialnr)} failed:\n{ex.Message}");
                                                }
                                                context.SaveChanges();
                                            }
                                            else
                                            {
                                                EventLogWriter.WriteError($"Syncing signals/sounds with arduino {string.Join("-", ci.serialnr)} impossible - public data is not valid!");
                                            }
                                        }
                                    }

                                    // The SD write failure flag starts UpdateSdState on the thread
                                    // pool; the heartbeat handler awaits it, and any failure is
                                    // written to the event log.
                                    if ((heartbeat.type & HBTYPE_SDWRITEFAILED) != 0) await Task.Run(() => UpdateSdState(ci)).ContinueWith(t => { if (t.IsFaulted) EventLogWriter.WriteError(t.Exception.ToString()); });
                                }
                                break;

                            case FUNC.WIEGAND26:
                                {
                                    var tmp = payload.ByteArrayToStructure<ChipOnWiegand26>();
                                    // The gate bytes are appended to the serial number to form the
                                    // device identifier that the database check and the written
                                    // records use.
                                    var deviceid = header.serialnr.Concat(tmp.gate).ToArray();
                                    CanAccessResult canaccess = await Task.Run(() =>
                                    {
                                        using (var context = new CsbehereDbContext())
                                            return context.canaccessnow_wiegand26(DeviceTechId.RFID125, deviceid, tmp.chipid);
                                    });
                                    // The answer to the controller and the database record are
                                    // produced concurrently by SendAccessOrSignalAndWait. Here a
                                    // NaN timing value is stored as 0 in the access record.
                                    await SendAccessOrSignalAndWait(ci, header, canaccess,
                                            acc => {
                                                using (var context = new CsbehereDbContext())
                                                    AuthenticationMethods.WriteWiegand26AccessAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceid, tmp.chipid, requesttime, DateTime.Now, acc, float.IsNaN(tmp.meanDt) ? 0 : tmp.meanDt, float.IsNaN(tmp.bitStd) ? 0 : tmp.bitStd, false, false);
                                            },
                                            () => {
                                                using (var context = new CsbehereDbContext())
                                                    AuthenticationMethods.WriteWiegand26SignalAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceid, tmp.chipid, requesttime, DateTime.Now, tmp.meanDt, tmp.bitStd, false, false);
                                            });
                                }
                                break;

                            case FUNC.RESULT_CODE:
                                {
                                    var resultcode = payload.ByteArrayToStructure<ResultCodeResp>();
                                    // A controller's result code completes the pending wait
                                    // registered for the function it names. ReceivedResponse
                                    // throws if nothing is waiting or the function differs.
                                    if (resultcode.Code == URESP_WORKED)
                                        ReceivedResponse(header.serialnr, ControllerResultType.Succeeded, resultcode.Func, payload);
                                    else if (resultcode.Code == URESP_FAILED)
                                        ReceivedResponse(header.serialnr, ControllerResultType.Failed, resultcode.Func, payload);
                                    else if (resultcode.Code == URESP_UNKNOWN)
                                    {
                                        // DOOR_OPEN_INTERVALS is sent on each heartbeat without a
                                        // wait, so an UNKNOWN answer to it only records lack of
                                        // support and does not reach ReceivedResponse.
                                        if (resultcode.Func == (byte)FUNC.DOOR_OPEN_INTERVALS)
                                            ci.SetDoorStateUnsupported = true;
                                        else
                                            ReceivedResponse(header.serialnr, ControllerResultType.Unknown, resultcode.Func, payload);
                                    }
                                    else throw new ApplicationException($"Got unexpected code {resultcode.Code} from {BitConverter.ToString(header.serialnr)} with URESP_RETCODE!");
                                }
                                break;

                            case FUNC.CORRUPTED:
                                {
                                    var wg26corrupt = payload.ByteArrayToStructure<WriteCorrupted>();
                                    using (var context = new CsbehereDbContext())
                                    {
                                        // The device is found by comparing the stored key bytes
                                        // with serial number plus gate. If no device matches, the
                                        // corrupted reading is dropped without a record.
                                        var gateid = ci.serialnr.Concat(wg26corrupt.gate).ToArray();
                                        var authentid = context.authentdevices.SingleOrDefault(ad => ad.keybinarydata1 == gateid)?.authentdeviceid;
                                        if (authentid.HasValue)
                                        {
                                            // A NaN standard deviation is stored as null, and the
                                            // raw data value is kept as its byte representation.
                                            context.corruptedchipreadings.Add(new corruptedchipreading { bytes = BitConverter.GetBytes(wg26corrupt.rawData), bitcount = wg26corrupt.bitCount, authentdeviceid = authentid.Value, meandt = wg26corrupt.mean, standarddev = float.IsNaN(wg26corrupt.std) ? (float?)null : wg26corrupt.std, writetime = DateTime.Now });
                                            context.SaveChanges();
                                        }
                                    }
                                }
                                break;

                            case FUNC.DOOR_STATE:
                                {
                                    var doorstate = payload.ByteArrayToStructure<DoorStateReq>();
                                    // The acknowledgement and the database insert run
                                    // concurrently. Single throws if no controller row has this
                                    // serial number, which faults the awaited task.
                                    await Task.WhenAll(
                                        SendResultCodeAsync(ci, header, URESP_WORKED),
                                        Task.Run(() =>
                                        {
                                            using (var context = new CsbehereDbContext())
                                            {
                                                context.controllerdoorstates.Add(new controllerdoorstate
                                                {
                                                    automated = false,
                                                    dbwritetime = DateTime.Now,
                                                    doorstate = (DoorState)(int)doorstate.state,
                                                    hwwritetime = OfflineConstants.ClockEpoch.AddSeconds(doorstate.time),
                                                    controller = context.controllers.Single(c => c.serialnr == header.serialnr)
                                                });
                                                context.SaveChanges();
                                            }
                                        }));

                                }
                                break;

                            case FUNC.FAULT:
                                {
                                    var fault = payload.ByteArrayToStructure<FaultReq>();
                                    // The message text is decoded as ASCII from every payload byte
                                    // after the first five. For example, a 12-byte payload yields
                                    // a 7-character message.
                                    fault.message = Encoding.ASCII.GetString(payload, 5, payload.Length - 5);
                                    var decodedfaulttime = new DateTime(2000, 1, 1).AddSeconds(fault.time);
                                    Console.WriteLine($"{decodedfaulttime} {fault.message}");
                                    // Three independent tasks run together: the acknowledgement,
                                    // the stored log entry and an HTTP form post with environment
                                    // details. A failure in any of them faults the awaited
                                    // WhenAll.
                                    await Task.WhenAll(
                                        SendResultCodeAsync(ci, header, URESP_WORKED),
                                            Task.Run(() =>
                                            {
                                                using (var context = new CsbehereDbContext())
                                                {
                                                    context.controllers.Single(c => c.serialnr == ci.serialnr).controllerlogs.Add(new controllerlog()
                                                    {
                                                        occuredat = decodedfaulttime,
                                                        severity = (ArduinoSeverityLevel)(int)fault.type,
                                                        message = fault.message
                                                    });
                                                    context.SaveChanges();
                                                }
                                            }),
                                            Task.Run(() =>
                                            {
                                                StringBuilder infostr = new StringBuilder();
                                                infostr.AppendLine($"MachineName: {Environment.MachineName}");
                                                infostr.AppendLine($"assemblyversion: {Assembly.GetExecutingAssembly().GetName().Version}");
                                                infostr.AppendLine($"productversion: {FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion}");
                                                infostr.AppendLine($"fileversion: {FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion}");
                                                infostr.AppendLine($"serialnr: {BitConverter.ToString(ci.serialnr)}");
                                                infostr.AppendLine($"occuredat: {decodedfaulttime}");
                                                infostr.AppendLine($"severity: {fault.type}");
                                                infostr.AppendLine($"message: {fault.message}");

                                                // This call blocks on .Result inside its Task.Run,
                                                // and the response body is read only to complete the
                                                // request.
                                                using (HttpClient httpClient = new HttpClient())
                                                using (var response = httpClient.PostAsync("http://bugtracker.example/btnet/insert_bug.aspx",
                                                    new FormUrlEncodedContent(new Dictionary<string, string>()
                                                    {
                                        { "username","csbehere" },
                                        { "password", "<password>" },
                                        { "short_desc", fault.message.Replace('\r',' ').Replace('\n',' ') },
                                        { "comment", infostr.ToString() },
                                        { "projectid", "3" }
                                                    })).Result)
                                                    response.Content.ReadAsStringAsync().Wait();
                                            }));
                                }
                                break;

                            case FUNC.VISUAL:
                                // The visual reader message follows the same check, answer and
                                // record steps as the Wiegand handler, using the mivezo access
                                // check and record methods.
                                var visdata = payload.ByteArrayToStructure<ChipOnMIVEZO>();
                                var deviceidvis = header.serialnr.Concat(visdata.gate).ToArray();
                                CanAccessResult canaccessvis = await Task.Run(() =>
                                {
                                    using (var context = new CsbehereDbContext())
                                        return context.canaccessnow_mivezo(DeviceTechId.RFID125, deviceidvis, visdata.chipid);
                                });
                                await SendAccessOrSignalAndWait(ci, header, canaccessvis,
                                    acc => {
                                        using (var context = new CsbehereDbContext())
                                            AuthenticationMethods.WriteMIVEZOAccessAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidvis, visdata.chipid, requesttime, DateTime.Now, acc, false, false);
                                    },
                                    () => {
                                        using (var context = new CsbehereDbContext())
                                            AuthenticationMethods.WriteMIVEZOSignalAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidvis, visdata.chipid, requesttime, DateTime.Now, false, false);
                                    });

                                break;

                            case FUNC.FULLCHIP:
                                {
                                    var fulldata = payload.ByteArrayToStructure<ChipOnWiegandFull>();
                                    var deviceidfull = header.serialnr.Concat(fulldata.gate).ToArray();
                                    // Only the first chipidlength bytes of the fixed chip buffer
                                    // are used. For example, a length of 5 keeps five bytes; Take
                                    // returns the whole buffer if the length exceeds it.
                                    var chipbytes = fulldata.chipid.Take(fulldata.chipidlength).ToArray();
                                    CanAccessResult canaccesswiegandfull = await Task.Run(() =>
                                    {
                                        using (var context = new CsbehereDbContext())
                                            return context.canaccessnow_fullrfid(DeviceTechId.RFID125, deviceidfull, chipbytes);
                                    });
                                    await SendAccessOrSignalAndWait(ci, header, canaccesswiegandfull,
                                            acc => {
                                                using (var context = new CsbehereDbContext())
                                                    AuthenticationMethods.WriteWiegandFullAccessAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidfull, chipbytes, requesttime, DateTime.Now, acc, fulldata.meanDt, fulldata.bitStd, false, false, false, null, false, null);
                                            },
                                            () => {
                                                using (var context = new CsbehereDbContext())
                                                    AuthenticationMethods.WriteWiegandFullSignalAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidfull, chipbytes, requesttime, DateTime.Now, fulldata.meanDt, fulldata.bitStd, false, false);
                                            });
                                }
                                break;

                            case FUNC.FULLCHIPWACT:
                                {
                                    var fulldata = payload.ByteArrayToStructure<ChipOnWiegandFullWAct>();
                                    var deviceidfull = header.serialnr.Concat(fulldata.gate).ToArray();
                                    var chipbytes = fulldata.chipid.Take(fulldata.chipidlength).ToArray();
                                    CanAccessResult canaccesswiegandfull = await Task.Run(() =>
                                    {
                                        using (var context = new CsbehereDbContext())
                                            return context.canaccessnow_fullrfid(DeviceTechId.RFID125, deviceidfull, chipbytes);
                                    });
                                    await SendAccessOrSignalAndWait(ci, header, canaccesswiegandfull,
                                            acc => {
                                                using (var context = new CsbehereDbContext())
                                                {
                                                    bool setactivity;
                                                    int? activityid;
                                                    bool setarea;
                                                    int? areaid;
                                                    // An activity value of 255 means no button was
                                                    // pressed. An unknown button number likewise leaves
                                                    // activity and area unset.
                                                    if (fulldata.activity != 255)
                                                    {
                                                        var buttoncfg = context.wiegandbuttons.SingleOrDefault(a => a.wiegandid == fulldata.activity);
                                                        if (buttoncfg != null)
                                                        {
                                                            setactivity = buttoncfg.setactivity;
                                                            activityid = buttoncfg.activityid;
                                                            setarea = buttoncfg.setarea;
                                                            areaid = buttoncfg.areaid;
                                                        }
                                                        else
                                                        {
                                                            setactivity = false;
                                                            activityid = null;
                                                            setarea = false;
                                                            areaid = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        setactivity = false;
                                                        activityid = null;
                                                        setarea = false;
                                                        areaid = null;
                                                    }
                                                    AuthenticationMethods.WriteWiegandFullAccessAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidfull, chipbytes, requesttime, DateTime.Now, acc, fulldata.meanDt, fulldata.bitStd, false, false, setactivity, activityid, setarea, areaid);
                                                }
                                            },
                                            () => {
                                                using (var context = new CsbehereDbContext())
                                                    AuthenticationMethods.WriteWiegandFullSignalAndNotify(context, DeviceTechId.RFID125, header.serialnr, deviceidfull, chipbytes, requesttime, DateTime.Now, fulldata.meanDt, fulldata.bitStd, false, false);
                                            });
                                }
                                break;

                            // Other function codes are treated as data replies to a pending
                            // request with the same function. They are ignored when nothing is
                            // waiting for this controller.
                            default:
                                if (waitings.TryGetValue(ci.serialnr, out WaitingForReply waitingforreply))
                                {
                                    if (waitingforreply.waitingforfun == header.Func)
                                        waitingforreply.WaitEnding(ControllerResultType.Succeeded, payload);
                                    else throw new ApplicationException($"Waiting for {waitingforreply.waitingforfun} from {BitConverter.ToString(ci.serialnr)}, but received {header.Func}!");
                                }
                                break;
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// Hands a controller's result code to the blocking request waiting on that controller. The
        /// reply must name the function that was requested, otherwise it throws; it also throws
        /// when nothing is pending.
        /// </summary>
        void ReceivedResponse(byte[] controllerid, ControllerResultType resulttype, byte fun, byte[] data)
        {
            if (waitings.TryGetValue(controllerid, out WaitingForReply waiting))
            {
                if (waiting.waitingforfun == fun)
                {
                    waiting.WaitEnding(resulttype, data);
                    return;
                }
                throw new ApplicationException($"Waiting for {waiting.waitingforfun} from {BitConverter.ToString(controllerid)} (value {resulttype}), but received {fun}!");
            }
            throw new ApplicationException($"Response to {fun} came from {BitConverter.ToString(controllerid)} (value {resulttype}), although nothing requested!");
        }

        /// <summary>
        /// Runs synchronously on a worker thread: it fetches the SD EEPROM counters through a
        /// blocking request, stores discarded-entry summaries, and then acknowledges.
        /// </summary>
        void UpdateSdState(ControllerInfo ci)
        {
            var sdstate = SendBytesAndWait(ci.serialnr, (byte)FUNC.GET_SDEEPROM, "GetSdEEPROM", new byte[] { }).ByteArrayToStructure<SdStateData>();
            using (var context = new CsbehereDbContext())
            {
                var controller = context.controllers.Single(c => c.serialnr == ci.serialnr);
                // Example: an auth_failcount of 3 with first and last fail times of 100 and 160
                // seconds stores one entry covering that span. The existence check below skips an
                // identical row, so repeated heartbeats reporting the same counters add nothing
                // new.
                if (sdstate.auth_failcount > 0)
                {
                    var de = new discardedsdentry
                    {
                        controllerid = controller.controllerid,
                        discardedcount = (int)sdstate.auth_failcount,
                        discardedfrom = new DateTime(2000, 1, 1).AddSeconds(sdstate.auth_firsttimefail),
                        discardedto = new DateTime(2000, 1, 1).AddSeconds(sdstate.auth_lasttimefail),
                        entrytype = DiscardedSdEntryType.Authorization
                    };
                    if (!context.discardedsdentries.Any(dse => dse.entrytype == de.entrytype && dse.discardedfrom == de.discardedfrom && dse.discardedto == de.discardedto && dse.discardedcount == de.discardedcount && dse.controllerid == de.controllerid))
                        context.discardedsdentries.Add(de);
                }
                if (sdstate.door_failcount > 0)
                {
                    var de = new discardedsdentry
                    {
                        controllerid = controller.controllerid,
                        discardedcount = (int)sdstate.door_failcount,
                        discardedfrom = new DateTime(2000, 1, 1).AddSeconds(sdstate.door_firsttimefail),
                        discardedto = new DateTime(2000, 1, 1).AddSeconds(sdstate.door_lasttimefail),
                        entrytype = DiscardedSdEntryType.Door
                    };
                    if (!context.discardedsdentries.Any(dse => dse.entrytype == de.entrytype && dse.discardedfrom == de.discardedfrom && dse.discardedto == de.discardedto && dse.discardedcount == de.discardedcount && dse.controllerid == de.controllerid))
                        context.discardedsdentries.Add(de);
                }
                // The acknowledgement to the controller and the database save run concurrently,
                // and the method blocks until both finish.
                Task.WaitAll(
                    SendStructAsync(ci, (byte)FUNC.RESULT_CODE, new ResultCodes { Operation = (byte)FUNC.GET_SDEEPROM, Code = URESP_WORKED }),
                    context.SaveChangesAsync());
            }
        }

        /// <summary>
        /// Sends at most one mail per controller per day. Because the report time is set before
        /// sending, a failed send also suppresses retries for a day. It returns true whenever no
        /// exception occurs, including when no address is configured and nothing is sent.
        /// </summary>
        static private bool TryReportMissingSD(ControllerInfo ci)
        {
            if (ci.SDMissingReportedAt >= DateTime.Now.AddDays(-1)) return false;
            try
            {
                using (var context = new CsbehereDbContext())
                {
                    var controller = ci.FindController(context);
                    if (controller != null && !String.IsNullOrEmpty(controller.reportmissingsdemail))
                    {
                        ci.SDMissingReportedAt = DateTime.Now;
                        var setting = context.smtpsettings.Single();
                        using (var smtpClient = setting.CreateClient())
                        {
                            var message = setting.GetMessage(controller.reportmissingsdemail);
                            // Subject and body carry the same text, naming the controller by its
                            // name and its hyphen-separated serial number.
                            message.Body = message.Subject = $"CsBehere: Inicializace SD karty zařízení {ci.name}({BitConverter.ToString(ci.serialnr)}) selhala";
                            smtpClient.Send(message);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                EventLogWriter.WriteError(e.ToString());
                return false;
            }
        }

        public void Close() => listener.Close();

        /// <summary>
        /// Blocks the calling thread until the controller answers or the timeout expires, default
        /// 5000 ms. The controller must already have sent a message so that its address is known.
        /// Only one request per controller can be in flight; a second concurrent call throws. Only
        /// a Succeeded result returns data, and every other outcome throws.
        /// </summary>
        byte[] SendBytesAndWait(byte[] controller, byte fun, string name, byte[] bytes, int millisecondsTimeout = 5000)
        {
            if (!controllerinfos.TryGetValue(controller, out ControllerInfo controllerInfo) || controllerInfo.ip == null)
                throw new ControllerNotConnectedException("Controller currently not (yet) connected to server. Server restarted a few moments ago?");

            // The wait is registered before sending, so a reply that arrives immediately still
            // finds it.
            var waiting = new WaitingForReply(fun);
            if (!waitings.TryAdd(controller, waiting))
                throw new ArduinoCommunicationException($"Trying to start wait on {BitConverter.ToString(controller)} for answer to {name}, although already waiting for something?!");
            try
            {
                (byte[] dataToSend, IPEndPoint endPoint) = PrepareDataForSend(controllerInfo, fun, bytes);
                LantavexCommunicationLogging.SaveSentData_Background(dataToSend, endPoint);
                listener.Send(dataToSend, dataToSend.Length, endPoint);
                if (waiting.Wait(millisecondsTimeout, out ControllerResultType resulttype, out byte[] data))
                    switch (resulttype)
                    {
                        case ControllerResultType.Unknown: throw new ArduinoCommunicationException($"{name} ended with UNKNOWN!");
                        case ControllerResultType.Succeeded: return data;
                        case ControllerResultType.Failed: throw new ArduinoCommunicationException($"{name} ended with FAILED!");
                        default: throw new ArduinoCommunicationException($"{name} ended with unexpected value!");
                    }

                else throw new ArduinoCommunicationException($"{name} ended with timeout.");
            }
            finally
            {
                // Removal always runs, even after a timeout or a failure result, so the controller
                // can accept the next request.
                if (!waitings.TryRemove(controller, out WaitingForReply _)) throw new ApplicationException($"Could not remove waiting to {name} on {System.BitConverter.ToString(controller)} from waiting list...");
            }
        }

        /// <summary>
        /// The timeout is serialized as two bytes and sent as the payload; the call blocks until
        /// the controller confirms.
        /// </summary>
        public void OpenDoor(byte[] controller, ushort timeout) => SendBytesAndWait(controller, (byte)FUNC.OPENDOOR, nameof(OpenDoor), timeout.StructureToByteArray());

        /// <summary>
        /// Sent with an empty payload. The reply is completed either by a RESULT_CODE naming this
        /// function or by a message carrying the same function code, handled in the default branch.
        /// </summary>
        internal byte[] GetPublicDataBytes(byte[] controller) => SendBytesAndWait(controller, (byte)FUNC.GET_PUBEEPROM, "GetPubEEPROM", new byte[] { });
        public PubData GetPublicData(byte[] controller) => PubData.FromBytes(GetPublicDataBytes(controller));

        public void SetPublicDataBytes(byte[] controller, byte[] pubData) => SendBytesAndWait(controller, (byte)FUNC.SET_PUBEEPROM, "SetPubEEPROM", pubData);

        /// <summary>
        /// Increments the stored server UDP counter on every call, so each outgoing message carries
        /// a fresh nonce. The digest is computed over header bytes (with the digest field still
        /// unset) plus the payload, and then the header is serialized again with the digest
        /// included.
        /// </summary>
        static (byte[] dataToSend, IPEndPoint endPoint) PrepareDataForSend(ControllerInfo ci, byte func, byte[] payload, Nonce? replyingto = null)
        {
            // An entry created by UpdateControllerInfos has a null address until its controller
            // sends a valid message, so sending to it fails here.
            var endPoint = ci.ip ?? throw new ArgumentException("attempt to send message to unconnected controller");
            ci.Nonce.srv_udp++;
            UDPHeader header = new UDPHeader
            {
                Nonce = ci.Nonce,
                serialnr = ci.serialnr,
                Func = (byte)func,
                Length = Convert.ToUInt16(payload.Length),
            };
            if (replyingto != null)
                header.Nonce.ard_msg = replyingto.Value.ard_msg;
            header.digest = LantavexCommunicationUtils.ComputeDigestForBytes(header.StructureToByteArray().Concat(payload).ToArray());
            var sendpayload = header.StructureToByteArray().Concat(payload).ToArray();
            return (sendpayload, endPoint);
        }

        async Task SendStructAsync<T>(ControllerInfo ci, byte func, T data, Nonce? replyingto = null) where T : struct
        {
            (byte[] dataToSend, IPEndPoint endPoint) = PrepareDataForSend(ci, func, data.StructureToByteArray(), replyingto);
            LantavexCommunicationLogging.SaveSentData_Background(dataToSend, endPoint);
            await listener.SendAsync(dataToSend, dataToSend.Length, endPoint);
        }

        /// <summary>
        /// Echoes the controller's message nonce, so the answer is tied to the message it
        /// acknowledges; the operation field names the function being answered.
        /// </summary>
        Task SendResultCodeAsync(ControllerInfo ci, UDPHeader respondingto, byte respcode) =>
            SendStructAsync(ci, (byte)FUNC.RESULT_CODE, new ResultCodes { Operation = respondingto.Func, Code = respcode }, replyingto: respondingto.Nonce);

        /// <summary>
        /// OK sends WORKED and records granted access. SignalPermission sends SIGNAL and records a
        /// signal. Any other result sends UNKNOWN and records refused access. The answer and the
        /// database write run concurrently, and the returned task completes when both do.
        /// </summary>
        Task SendAccessOrSignalAndWait(ControllerInfo ci, UDPHeader respondingto, CanAccessResult canaccess, Action<bool> WriteAccess, Action WriteSignal) => 
            canaccess == CanAccessResult.OK ? Task.WhenAll(
                        SendResultCodeAsync(ci, respondingto, URESP_WORKED),
                        Task.Run(() => WriteAccess(true))
                        )
                : canaccess == CanAccessResult.SignalPermission ? Task.WhenAll(
                        SendResultCodeAsync(ci, respondingto, URESP_SIGNAL),
                        Task.Run(WriteSignal)
                        )
                    : Task.WhenAll(
                        SendResultCodeAsync(ci, respondingto, URESP_UNKNOWN),
                        Task.Run(() => WriteAccess(false))
                        );

        internal bool TryGetControllerInfo(byte[] controller, out ControllerInfo ci) => controllerinfos.TryGetValue(controller, out ci);

        /// <summary>
        /// Reporting flags are cleared on every entry first, so controllers missing from the list
        /// stay known but are no longer reported. Listed controllers get their name and flags, and
        /// new ones are added without an address.
        /// </summary>
        internal void UpdateControllerInfos(List<controller> controllers)
        {
            foreach (var ci in controllerinfos)
            {
                ci.Value.DoReport_Lantavex = ci.Value.DoReport_Mail = false;
            }

            foreach (var c in controllers)
            {
                var ci = controllerinfos.GetOrAdd(c.serialnr, s => new ControllerInfo(null, s));
                ci.name = c.name;
                ci.DoReport_Lantavex = c.reportnotresponding;
                ci.DoReport_Mail = c.notifyifoffline;
            }
        }

        /// <summary>
        /// Returns a snapshot list, so later additions to the dictionary do not change what the
        /// caller iterates.
        /// </summary>
        internal List<ControllerInfo> GetControllerInfos() => controllerinfos.Values.ToList();
    }
}
