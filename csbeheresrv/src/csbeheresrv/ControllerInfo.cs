using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using JalnoTro;
using Lantavex.Base;
using MilaLio.Utils;

namespace csbeheresrv
{
    /// <summary>
    /// What the server knows of one Lantavex controller: its address, replay counters, last
    /// contact and reported state. Clients get the data members through GetConnectedControllers.
    /// </summary>
    [DataContract]
    public class ControllerInfo
    {
        public IPEndPoint ip;
        public Nonce Nonce;
        public DateTime lastFailedSdDataDownload = DateTime.MinValue;
        public DateTime SDMissingReportedAt = DateTime.MinValue;
        public bool SetDoorStateUnsupported;
        public bool DoReport_Lantavex;
        public bool DoReport_Mail;
        public bool IsResponding_Lantavex = true;
        public bool IsResponding_Mail = true;

        [DataMember(Name = "ip")]
        byte[] ipbytes { get => ip?.Address.GetAddressBytes(); set { } }
        [DataMember]
        int port { get => ip?.Port ?? 0; set { } }
        [DataMember]
        uint lastmsg { get => Nonce.ard_msg; set { } }
        [DataMember]
        public DateTime? lastmsgtime;
        [DataMember]
        public string name;
        [DataMember]
        public byte[] serialnr;
        [DataMember]
        public ArduinoSdState sdstate;
        [DataMember]
        public bool hasdata;
        [DataMember]
        public bool? isvis;

        public ControllerInfo(IPEndPoint ip, byte[] serialnr)
        {
            this.ip = ip;
            this.serialnr = serialnr;
        }

        public controller FindController(CsbehereDbContext ctx) => ctx.controllers.SingleOrDefault(c => c.serialnr == serialnr);

        /// <summary>
        /// The door-open windows of the controller's week schedule; none without a schedule.
        /// </summary>
        internal DoorOpenIntervals GetOpenDoorIntervals()
        {
            using (var ctx = new CsbehereDbContext())
                return ToDoorOpenIntervals(FindController(ctx)?.weekschedule?.shifts ?? Enumerable.Empty<shift>());
        }

        /// <summary>
        /// The controller holds at most 7 windows; the earliest of the week are taken.
        /// </summary>
        internal static DoorOpenIntervals ToDoorOpenIntervals(IEnumerable<shift> shifts)
        {
            var intervals = shifts.OrderBy(s => s.weekday).ThenBy(s => s.minfromtime).Take(7)
                .Select(s => new DoorOpenInterval { weekday = (byte)s.weekday, from = (ushort)s.minfromtime.TotalMinutes, to = (ushort)s.maxtotime.TotalMinutes })
                .ToList();
            var res = new DoorOpenIntervals { cnt = (ushort)intervals.Count, intervals = new DoorOpenInterval[7] };
            intervals.CopyTo(res.intervals);
            return res;
        }
    }
}
