/*
 * Stores hardware communication in the database for later inspection: discarded messages, and sent
 * and received UDP packets. Each write opens its own context and saves at once. The Background
 * variants run the save on the thread pool and send any failure to the event log instead of to the
 * caller.
 */
using JalnoTro;
using System;
using System.Net;
using System.Threading.Tasks;

namespace csbeheresrv {

    static class LantavexCommunicationLogging {

        /// <summary>
        /// Both arrays are checked for null before a context opens. receivetime is the local time
        /// of this call, not of the packet's arrival.
        /// </summary>
        internal static void ReportDiscardedMessage(byte[] ipAddr, byte[] rawData, MsgDiscardReason reason) {
            if(ipAddr == null) {
                throw new ArgumentNullException(nameof(ipAddr));
            }
            if(rawData == null) {
                throw new ArgumentNullException(nameof(rawData));
            }
            using(var ctx = new CsbehereDbContext()) {
                ctx.discardedhwmessages.Add(
                    new discardedhwmessage {
                        receivetime = DateTime.Now,
                        sourceip = ipAddr,
                        reason = reason,
                        data = rawData
                    });
                ctx.SaveChanges();
            }
        }

        private static void SaveSentData(byte[] alldata, IPEndPoint targetendpoint) {
            using(var ctx = new CsbehereDbContext()) {
                ctx.udpdata_sent.Add(
                    new udpdata_sent {
                        data = alldata,
                        dt = DateTime.Now,
                        ip = targetendpoint.Address.GetAddressBytes(),
                        port = targetendpoint.Port
                    });
                ctx.SaveChanges();
            }
        }
        /// <summary>
        /// Returns at once. The continuation observes a faulted task and logs its
        /// AggregateException text. The row's dt is the time the task runs, not the time of this
        /// call.
        /// </summary>
        internal static void SaveSentData_Background(byte[] alldata, IPEndPoint targetendpoint) {
            Task.Run(() => SaveSentData(alldata, targetendpoint))
                .ContinueWith(t => { if(t.IsFaulted) EventLogWriter.WriteError(t.Exception.ToString()); });
        }

        private static void SaveReceivedData(System.Net.Sockets.UdpReceiveResult data) {
            using(var ctx = new CsbehereDbContext()) {
                ctx.udpdata_received.Add(
                    new udpdata_received {
                        data = data.Buffer,
                        dt = DateTime.Now,
                        ip = data.RemoteEndPoint.Address.GetAddressBytes(),
                        port = data.RemoteEndPoint.Port
                    });
                ctx.SaveChanges();
            }
        }
        /// <summary>
        /// Same fire-and-log pattern as SaveSentData_Background; the stored address and port come
        /// from the packet's remote endpoint.
        /// </summary>
        internal static void SaveReceivedData_Background(System.Net.Sockets.UdpReceiveResult data) {
            Task.Run(() => SaveReceivedData(data))
                .ContinueWith(t => { if(t.IsFaulted) EventLogWriter.WriteError(t.Exception.ToString()); });
        }
    }
}
