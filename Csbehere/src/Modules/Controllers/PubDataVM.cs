/*
 * View model for one controller's public configuration. It holds a working copy and a baseline
 * copy of a versioned PubData record, exposes the record's fields as bindable properties, and
 * reads or writes the record through ServerAccess. QueryPubData or the PublicData setter replaces
 * both copies, while the property setters change only the working copy, so IsModified reports
 * edits until BurnData succeeds and resets the baseline. Fields of later record versions read null
 * on records that lack them. Validate reads error flags that the view sets from binding
 * validation.
 */
using Lantavex.Base;
using Lantavex.UI.Generic;
using Csbehere.Arduino;
using JalnoTro;
using CalteTo;
using Google.Protobuf;
using Grpc.Core;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
namespace Csbehere.Modules.Controllers
{
    public class PubDataVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Created on first access to ReadDataCommand and reused afterwards.
        /// </summary>
        RelayCommand<object> _readDataCommand;
        string _door1name = null;
        string _door2name = null;
        /// <summary>
        /// Working copy: edited by the property setters and sent by BurnData.
        /// </summary>
        PubData _publicData = new PubDataV10();
        /// <summary>
        /// Baseline copy from the last load or successful burn, which IsModified compares against.
        /// </summary>
        PubData _publicDataOrg = new PubDataV10();
        byte[] _controllerSerial;
        /// <summary>
        /// True while no record has been read from the server for this view model.
        /// </summary>
        bool _firstRead;

        /// <summary>
        /// Used when the record must still be fetched: FirstRead starts true and the working copy
        /// stays the default record until QueryPubData succeeds.
        /// </summary>
        public PubDataVM(byte[] controllerSerial)
        {
            ControllerSerial = controllerSerial;
            _firstRead = true;
        }
        /// <summary>
        /// Used when the record is already at hand; the PublicData setter clones it into both
        /// copies, so later edits leave aPublicData untouched.
        /// </summary>
        public PubDataVM(byte[] controllerSerial, PubData aPublicData)
        {
            ControllerSerial = controllerSerial;
            PublicData = aPublicData;
            _firstRead = false;
        }
        public PubDataVM() { }
        /// <summary>
        /// The command parameter is ignored; running the command queries the server.
        /// </summary>
        public RelayCommand<object> ReadDataCommand =>
            _readDataCommand ?? (_readDataCommand = new RelayCommand<object>(o => QueryPubData()));
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public string Door1Name
        {
            get { return _door1name; }
            set
            {
                _door1name = value;
                RaisePropertyChanged("Door1Name");
            }
        }
        public string Door2Name
        {
            get { return _door2name; }
            set
            {
                _door2name = value;
                RaisePropertyChanged("Door2Name");
            }
        }
        /// <summary>
        /// InvokeNoThrow reports a failed call as a false result, and then both copies and
        /// FirstRead stay as they were. On success FromBytes builds the record from the returned
        /// bytes, and the PublicData setter refreshes every binding.
        /// </summary>
        void QueryPubData()
        {
            var (result, data) =
                ServerAccess.InvokeNoThrow((ICSBehereSrvConnection cbha) =>
                    cbha.GetPublicData(ControllerSerial));
            if (result)
            {
                PublicData = PubData.FromBytes(data);
                FirstRead = false;
            }
        }
        /// <summary>
        /// Becomes true once a setter changes the working copy so that DataEqual no longer matches
        /// the baseline; a successful BurnData or a new load makes it false again.
        /// </summary>
        public bool IsModified =>
            !_publicDataOrg.DataEqual(_publicData);
        public byte[] ControllerSerial
        {
            get => _controllerSerial;
            set
            {
                _controllerSerial = value;
                using (CsbehereDbContext mdb = new CsbehereDbContext())
                {
                    // Reader names are looked up by the serial with a trailing byte 2 for
                    // Door1Name and 3 for Door2Name; for example, serial {A,B} matches
                    // keybinarydata1 {A,B,2}. With no match, the fixed default name is used.
                    byte[] bin = value?.Concat((byte)02)?.ToArray();
                    Door1Name = mdb.authentdevices.Where(ad => ad.keybinarydata1 == bin).FirstOrDefault()?.name ?? "Čtečka 2";
                    bin = value?.Concat((byte)03)?.ToArray();
                    Door2Name = mdb.authentdevices.Where(ad => ad.keybinarydata1 == bin).FirstOrDefault()?.name ?? "Čtečka 3";
                }
                RaisePropertyChanged("ControllerSerial");
            }
        }
        public bool dhcp
        {
            get => PublicData.dhcp;
            set
            {
                _publicData.dhcp = value;
                RaisePropertyChanged("dhcp");
            }
        }
        public bool FirstRead
        {
            get => _firstRead;
            set
            {
                if (value != _firstRead)
                {
                    _firstRead = value;
                    RaisePropertyChanged("FirstRead");
                }
            }
        }
        public byte[] myip
        {
            get => PublicData.myip;
            set
            {
                _publicData.myip = value;
                RaisePropertyChanged("myip");
            }
        }
        public byte[] serverip
        {
            get => PublicData.serverip;

            set
            {
                _publicData.serverip = value;
                RaisePropertyChanged("serverip");
            }
        }
        public ushort resettimeout
        {
            get => PublicData.resettimeout;
            set
            {
                _publicData.resettimeout = value;
                RaisePropertyChanged("resettimeout");
            }
        }
        public ushort serverport
        {
            get => PublicData.serverport;
            set
            {
                _publicData.serverport = value;
                RaisePropertyChanged("serverport");
            }
        }
        public ushort opentime1
        {
            get => PublicData.Door.opentime1;
            set
            {
                // Door is read, changed and assigned back, so the new time reaches _publicData
                // even when Door hands out a copy; opentime2 and opentime3 follow the same
                // pattern.
                var door = _publicData.Door;
                door.opentime1 = value;
                _publicData.Door = door;
                RaisePropertyChanged("opentime1");
            }
        }
        public ushort opentime2
        {
            get => PublicData.Door.opentime2;
            set
            {
                var door = _publicData.Door;
                door.opentime2 = value;
                _publicData.Door = door;
                RaisePropertyChanged("opentime2");
            }
        }
        public bool IsReverseLock
        {
            get => PublicData.isreverselock;
            set
            {
                _publicData.isreverselock = value;
                RaisePropertyChanged("IsReverseLock");
            }
        }
        public ushort opentime3
        {
            get => PublicData.Door.opentime3;
            set
            {
                var door = _publicData.Door;
                door.opentime3 = value;
                _publicData.Door = door;
                RaisePropertyChanged("opentime3");
            }
        }
        /// <summary>
        /// Reads null when the record is not a PubDataV11. Setting a value on such a record throws,
        /// while setting null is ignored on any record.
        /// </summary>
        public ushort? activitytimeout
        {
            get => (PublicData as PubDataV11)?.activitytimeout;
            set
            {
                if (PublicData is PubDataV11 v11 && value.HasValue)
                {
                    v11.activitytimeout = value.Value;
                    RaisePropertyChanged("activitytimeout");
                }
                else if (value.HasValue)
                {
                    throw new InvalidOperationException("cannot set activity timeout with firmware version < 11");
                }
            }
        }
        /// <summary>
        /// Like gateway and subnet, this reads null unless the record is a PubDataV12. On such a
        /// record any value, null included, is stored; on other records only null passes without an
        /// exception.
        /// </summary>
        public byte[] dns
        {
            get => (PublicData as PubDataV12)?.dns;
            set
            {
                if (PublicData is PubDataV12 v12)
                {
                    v12.dns = value;
                    RaisePropertyChanged("dns");
                }
                else if (value != null)
                {
                    throw new InvalidOperationException("cannot set dns with firmware version < 12");
                }
            }
        }
        public byte[] gateway
        {
            get => (PublicData as PubDataV12)?.gateway;
            set
            {
                if (PublicData is PubDataV12 v12)
                {
                    v12.gateway = value;
                    RaisePropertyChanged("gateway");
                }
                else if (value != null)
                {
                    throw new InvalidOperationException("cannot set gateway with firmware version < 12");
                }
            }
        }
        public byte[] subnet
        {
            get => (PublicData as PubDataV12)?.subnet;
            set
            {
                if (PublicData is PubDataV12 v12)
                {
                    v12.subnet = value;
                    RaisePropertyChanged("subnet");
                }
                else if (value != null)
                {
                    throw new InvalidOperationException("cannot set subnet with firmware version < 12");
                }
            }
        }
        /// <summary>
        /// Set from the view's validation handler; these flags raise no change notification.
        /// </summary>
        public bool ServerIPHasError { get; set; }
        public bool ControllerIPHasError { get; set; }
        public bool DnsIPHasError { get; set; }
        public bool GatewayIPHasError { get; set; }
        public bool SubnetIPHasError { get; set; }
        /// <summary>
        /// Refuses a record whose valid flag is false. After the server call succeeds, the working
        /// copy is cloned into the baseline, so IsModified turns false; on failure the edits stay
        /// pending.
        /// </summary>
        public void BurnData()
        {
            if (!_publicData.valid)
            {
                throw new InvalidOperationException("attempt to burn invalid public data to controller!");
            }
            var result = ServerAccess.InvokeNoThrow((ICSBehereSrvConnection cbha) => { cbha.SetPublicData(ControllerSerial, _publicData.ToBytes()); });
            if (result)
            {
                _publicDataOrg = _publicData.Clone();
            }
        }
        public PubData PublicData
        {
            get => _publicData;
            set
            {
                // Two separate clones give independent working and baseline copies.
                // PropertyChanged with an empty name then makes WPF reread every bound property.
                _publicData = value.Clone();
                _publicDataOrg = value.Clone();
                this.RaisePropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Checks the flags in a fixed order and shows only the first failing field's message; for
        /// example, with both the server and DNS flags set, only the server message appears.
        /// </summary>
        internal bool Validate()
        {
            if (ServerIPHasError)
            {
                MessageBox.Show("IP Adresa serveru není platná.");
                return false;
            }
            if (ControllerIPHasError)
            {
                MessageBox.Show("IP Adresa řídicí jednotky není platná.");
                return false;
            }
            if (DnsIPHasError)
            {
                MessageBox.Show("DNS řídicí jednotky není platná.");
                return false;
            }
            if (GatewayIPHasError)
            {
                MessageBox.Show("Brána řídicí jednotky není platná.");
                return false;
            }
            if (SubnetIPHasError)
            {
                MessageBox.Show("Maska sítě řídicí jednotky není platná.");
                return false;
            }
            return true;
        }
    }
}
