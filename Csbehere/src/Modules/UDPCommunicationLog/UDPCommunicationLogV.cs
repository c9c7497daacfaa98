/*
 * Shows a log of UDP messages received and sent within a chosen date range. The view builds a view
 * model around its grid. The view model reloads whenever either interval bound changes: it queries
 * the received and sent tables, merges them into one time-ordered sequence and wraps each row in a
 * received or sent record. Each record's base constructor parses and validates the raw bytes once,
 * and the two subclasses map the parsed function code to a display name from separate tables.
 */
using System;
using MilaLio.Utils;
using JalnoTro;
using Lantavex.UI.Desktop;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.Modules.UDPCommunicationLog
{
    /// <summary>
    /// Attribute that supplies fixed module metadata (key, tree position, caption and access
    /// level), so the view class can be tagged with a parameterless attribute.
    /// </summary>
    class UDPCommModuleInfo : ModuleInfoAttribute
    {
        public UDPCommModuleInfo()
        : base("UDPCommunicationLog", TreePositions.Vyhodnoceni.Prehledy, "UDP protokol", AccessLevelNames.Simple, null)
        {
        }
    }

    [UDPCommModuleInfo]
    public partial class UDPCommunicationLogV : UserModule
    {
        public UDPCommunicationLogV()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because that call assigns the named maingrid
            // element; before it the view model would receive null.
            DataContext = new UDPCommunicationLogVM(maingrid);
        }
    }

    /// <summary>
    /// Base record for one logged datagram. When parsing fails, parsable and valid stay false,
    /// serial and fun stay null, and the nonce counters stay zero.
    /// </summary>
    internal abstract class udpdataanc
    {
        private readonly byte[] _payload;

        public DateTime dt { get; }
        public byte[] ip { get; }
        public int port { get; }
        public byte[] data { get; }
        public bool parsable { get; }
        public bool valid { get; }
        public byte[] serial { get; }
        public int? fun { get; }
        public ushort rst { get; }
        public uint ard_msg { get; }
        public uint srv_udp { get; }
        public uint srv_tcp { get; }

        /// <summary>
        /// Falls back to the whole raw datagram when it could not be parsed, so the out value left
        /// in _payload by a failed parse is never exposed.
        /// </summary>
        public byte[] specificdata => parsable ? _payload : data;

        public udpdataanc(DateTime adt, byte[] aip, int aport, byte[] adata)
        {
            dt = adt;
            ip = aip;
            port = aport;
            data = adata;

            if (LantavexCommunicationUtils.TryParseMessage(data, out var header, out _payload))
            {
                parsable = true;
                serial = header.serialnr;
                fun = header.Func;
                rst = header.Nonce.restart;
                ard_msg = header.Nonce.ard_msg;
                srv_udp = header.Nonce.srv_udp;
                srv_tcp = header.Nonce.srv_tcp;

                // Validation runs only after a successful parse, so valid being true implies
                // parsable is true.
                if (LantavexCommunicationUtils.ValidateMessage(data, header, _payload) == MessageState.Valid)
                {
                    valid = true;
                }
            }
        }
    }

    internal class udpdatareceived : udpdataanc
    {
        public string typstr => "Přijatá";

        public string funname { get; }

        /// <summary>
        /// For example, fun 0x30 gives "Heartbeat (30)"; when fun is null the hex slot formats as
        /// empty, giving "Other ()".
        /// </summary>
        public string funstr => string.Format("{0} ({1:x})", funname, fun);

        public udpdatareceived(DateTime adt, byte[] aip, int aport, byte[] adata)
        : base(adt, aip, aport, adata)
        {
            // A null fun matches no case and lands in default as "Other". Code 0x33 is named
            // "Response" here and in the sent table.
            switch (fun)
            {
                case 0x30:
                    funname = "Heartbeat";
                    break;
                case 0x31:
                    funname = "W26";
                    break;
                case 0x32:
                    funname = "Sync time request";
                    break;
                case 0x34:
                    funname = "Corrupted";
                    break;
                case 0x35:
                    funname = "Door state";
                    break;
                case 0x36:
                    funname = "Fault";
                    break;
                case 0x37:
                    funname = "MIVEZO";
                    break;
                case 0x38:
                    funname = "WFULL";
                    break;
                case 0x39:
                    funname = "WFULL+A";
                    break;
                case 0x33:
                    funname = "Response";
                    break;
                default:
                    funname = "Other";
                    break;
            }
        }
    }

    internal class udpdatasent : udpdataanc
    {
        public string typstr => "Odeslaná";

        public string funname { get; }

        public string funstr => string.Format("{0} ({1:x})", funname, fun);

        public udpdatasent(DateTime adt, byte[] aip, int aport, byte[] adata)
        : base(adt, aip, aport, adata)
        {
            // Sent codes use a different range from received ones; only 0x33 is shared.
            switch (fun)
            {
                case 0x80:
                    funname = "Open door";
                    break;
                case 0x81:
                    funname = "Get pub EEPROM";
                    break;
                case 0x82:
                    funname = "Set pub EEPROM";
                    break;
                case 0x85:
                    funname = "Time sync";
                    break;
                case 0x86:
                    funname = "Get SD state from EEPROM";
                    break;
                case 0x87:
                    funname = "Set door intervals";
                    break;
                case 0x33:
                    funname = "Response";
                    break;
                default:
                    funname = "Other";
                    break;
            }
        }
    }

    class UDPCommunicationLogVM : ListingVMBase<udpdataanc>
    {

        /// <summary>
        /// Both bounds start at today, so the first load shows only today's traffic.
        /// </summary>
        private DateTime _intervalFrom = DateTime.Today;
        private DateTime _intervalTo = DateTime.Today;

        public DateTime IntervalFrom
        {
            get => _intervalFrom;
            set
            {
                // Reloads only when SetProperty reports a change, so assigning the same date again
                // does no query.
                if (SetProperty(ref _intervalFrom, value))
                {
                    DoZobrazit();
                }
            }
        }
        public DateTime IntervalTo
        {
            get => _intervalTo;
            set
            {
                if (SetProperty(ref _intervalTo, value))
                {
                    DoZobrazit();
                }
            }
        }

        public UDPCommunicationLogVM(DataGrid d) 
        : base(d)
        {
            // Loads data immediately, so the grid is filled before any interval is touched.
            DoZobrazit();
        }

        protected override List<udpdataanc> spocti()
        {
            // Makes the upper day inclusive: with IntervalTo at midnight on the 5th, the cutoff is
            // midnight on the 6th, and the strict less-than below keeps all of the 5th. If
            // IntervalFrom is later than this cutoff, the result is empty.
            var IntervalToPlus1 = IntervalTo.AddDays(1);

            using (var db = new CsbehereDbContext())
            {
                // The typ tag records the source table so each merged row can be rebuilt as the
                // matching subclass. Both projections have the same shape so that Concat can
                // combine them.
                var query_received = db.udpdata_received.Select(d =>
                    new { typ = 0, d.dt, d.ip, d.port, d.data, d.id });

                var query_sent = db.udpdata_sent.Select(d =>
                    new { typ = 1, d.dt, d.ip, d.port, d.data, d.id });

                // At equal timestamps, received rows sort before sent ones, and id orders rows
                // within each table. AsEnumerable moves the rest into memory, because the record
                // constructors run parsing code that the database cannot execute.
                var query = query_received.Concat(query_sent)
                    .Where(d => d.dt >= IntervalFrom && d.dt < IntervalToPlus1)
                    .OrderBy(d => d.dt)
                    .ThenBy(d => d.typ)
                    .ThenBy(d => d.id)
                    .AsEnumerable()
                    .Select((d) =>
                    {
                        switch (d.typ)
                        {
                            case 0:
                                return (udpdataanc)new udpdatareceived(d.dt, d.ip, d.port, d.data);
                            case 1:
                                return (udpdataanc)new udpdatasent(d.dt, d.ip, d.port, d.data);
                            default:
                                throw new ApplicationException("invalid typ");
                        }
                    });

                // ToList runs the query while the context is still open; returning the lazy
                // sequence would enumerate it after disposal.
                return query.ToList();
            }
        }
    }
}
