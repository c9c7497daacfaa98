/*
 * Models one authentication device: its group, name, address, optional from and to areas, optional
 * terminal and controller, key data, technology kind and activity mode, plus the collections of
 * rows related to it. As in the other models, setters raise PropertyChanged through SetProperty,
 * and the constructor fills every collection with an empty ObservableCollection. Identity is
 * authentdeviceid alone. rolesbydeviceandarea combines the device's own role assignments with
 * roles from its target area, or from the context's roles when there is no target area, and
 * returns them as one lazily evaluated sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;
using Lantavex.Base;
using System.Linq.Expressions;
using System.Data.Entity;

namespace JalnoTro
{
    /// <summary>
    /// Attributes on authentdeviceMetadata members apply by name to this class's properties, here
    /// making devicegroup required.
    /// </summary>
    [MetadataType(typeof(authentdeviceMetadata))]
    public class authentdevice: BaseModel, IKeyEquatable<authentdevice>, IComparableByKey<authentdevice>
    {
        private int _authentdeviceid;
        private int _devicegroupid;
        private string _name;
        private string _address;
        /// <summary>
        /// Nullable links: a device may have no from area, no to area, no terminal or no
        /// controller, while devicegroupid is a plain int, so every device carries a group id.
        /// </summary>
        private int? _fromareaid;
        private int? _toareaid;
        private int? _terminalid;
        private string _keystringdata1;
        private string _keystringdata2;
        /// <summary>
        /// Arrays compare by reference in SetProperty, so any new array instance raises
        /// PropertyChanged, and changing bytes inside the current array raises nothing.
        /// </summary>
        private byte[] _keybinarydata1;
        private byte[] _keybinarydata2;
        private DeviceTechId _devicetechid;
        private DeviceActivityMode _activitymode;
        private int? _controllerid;

        private terminal _terminal;
        private area _fromarea;
        private area _toarea;
        private ICollection<authentication> _authentications;
        private ICollection<personmail> _personmails;
        private ICollection<roledevice> _roledevices;
        private ICollection<authentdevactivity> _authentdevactivities;
        private controller _controller;
        private ICollection<corruptedchipreading> _corruptedchipreadings;
        private devicegroup _devicegroup;
        private ICollection<personstate> _personstates;
        private ICollection<effauthentication> _effauthentications;
        private ICollection<personsettingsauthentdevice> _personsettingsauthentdevices;
        private ICollection<dooropening> _dooropenings;
        private ICollection<personswdevice> _personswdevices;
        private ICollection<signal> _signals;


        /// <summary>
        /// Each collection starts empty rather than null, so code such as rolesbydeviceandarea can
        /// enumerate roledevices on a new device without a null check.
        /// </summary>
        public authentdevice() {
            authentications = new ObservableCollection<authentication>();
            personmails = new ObservableCollection<personmail>();
            roledevices = new ObservableCollection<roledevice>();
            authentdevactivities = new ObservableCollection<authentdevactivity>();
            corruptedchipreadings = new ObservableCollection<corruptedchipreading>();
            personstates = new ObservableCollection<personstate>();
            effauthentications = new ObservableCollection<effauthentication>();
            personsettingsauthentdevices = new ObservableCollection<personsettingsauthentdevice>();
            dooropenings = new ObservableCollection<dooropening>();
            personswdevices = new ObservableCollection<personswdevice>();
            signals = new ObservableCollection<signal>();
        }

        /// <summary>
        /// The only member used by KeyEquals and GetKeyComparer.
        /// </summary>
        public int authentdeviceid {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value); }
        }
        public int devicegroupid {
            get { return _devicegroupid; }
            set { SetProperty(ref _devicegroupid, value); }
        }
        public string name {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        public string address {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }
        public int? fromareaid {
            get { return _fromareaid; }
            set { SetProperty(ref _fromareaid, value); }
        }
        public int? toareaid {
            get { return _toareaid; }
            set { SetProperty(ref _toareaid, value); }
        }
        public int? terminalid {
            get { return _terminalid; }
            set { SetProperty(ref _terminalid, value); }
        }
        public string keystringdata1 {
            get { return _keystringdata1; }
            set { SetProperty(ref _keystringdata1, value); }
        }
        public string keystringdata2 {
            get { return _keystringdata2; }
            set { SetProperty(ref _keystringdata2, value); }
        }
        public byte[] keybinarydata1 {
            get { return _keybinarydata1; }
            set { SetProperty(ref _keybinarydata1, value); }
        }
        public byte[] keybinarydata2 {
            get { return _keybinarydata2; }
            set { SetProperty(ref _keybinarydata2, value); }
        }
        /// <summary>
        /// The device kind of a PC where people pass by software (the admin client's dashboard).
        /// </summary>
        public const DeviceTechId DEVICETECH_PC = DeviceTechId.SW;

        public DeviceTechId devicetechid {
            get { return _devicetechid; }
            set { SetProperty(ref _devicetechid, value); }
        }
        public DeviceActivityMode activitymode {
            get { return _activitymode; }
            set { SetProperty(ref _activitymode, value); }
        }
        public int? controllerid {
            get { return _controllerid; }
            set { SetProperty(ref _controllerid, value); }
        }

        public virtual terminal terminal {
            get { return _terminal; }
            set { SetProperty(ref _terminal, value); }
        }
        /// <summary>
        /// rolesbydeviceandarea tests this navigation, not toareaid, so toarea must be loaded for
        /// the area branch to be taken.
        /// </summary>
        public virtual area fromarea {
            get { return _fromarea; }
            set { SetProperty(ref _fromarea, value); }
        }
        public virtual area toarea {
            get { return _toarea; }
            set { SetProperty(ref _toarea, value); }
        }
        public virtual ICollection<authentication> authentications {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value); }
        }
        public virtual ICollection<personmail> personmails {
            get { return _personmails; }
            set { SetProperty(ref _personmails, value); }
        }
        public virtual ICollection<roledevice> roledevices {
            get { return _roledevices; }
            set { SetProperty(ref _roledevices, value); }
        }
        public virtual ICollection<authentdevactivity> authentdevactivities {
            get { return _authentdevactivities; }
            set { SetProperty(ref _authentdevactivities, value); }
        }
        public virtual controller controller {
            get { return _controller; }
            set { SetProperty(ref _controller, value); }
        }
        public virtual ICollection<corruptedchipreading> corruptedchipreadings {
            get { return _corruptedchipreadings; }
            set { SetProperty(ref _corruptedchipreadings, value); }
        }
        public virtual devicegroup devicegroup {
            get { return _devicegroup; }
            set { SetProperty(ref _devicegroup, value); }
        }
        public virtual ICollection<personstate> personstates {
            get { return _personstates; }
            set { SetProperty(ref _personstates, value); }
        }
        public virtual ICollection<effauthentication> effauthentications {
            get { return _effauthentications; }
            set { SetProperty(ref _effauthentications, value); }
        }
        public virtual ICollection<personsettingsauthentdevice> personsettingsauthentdevices {
            get { return _personsettingsauthentdevices; }
            set { SetProperty(ref _personsettingsauthentdevices, value); }
        }
        public virtual ICollection<dooropening> dooropenings {
            get { return _dooropenings; }
            set { SetProperty(ref _dooropenings, value); }
        }
        public virtual ICollection<personswdevice> personswdevices {
            get { return _personswdevices; }
            set { SetProperty(ref _personswdevices, value); }
        }
        public virtual ICollection<signal> signals {
            get { return _signals; }
            set { SetProperty(ref _signals, value); }
        }

        #region IComparableByKey<authentdevice> implementation

        /// <summary>
        /// other must not be null. Devices are key-equal when their authentdeviceid values match,
        /// whatever their other fields hold.
        /// </summary>
        public bool KeyEquals(authentdevice other)
        {
            return this.authentdeviceid == other.authentdeviceid;
        }

        /// <summary>
        /// Captures this, so the id compared is read when the expression is evaluated or
        /// translated, not when it is built.
        /// </summary>
        public Expression<Func<authentdevice, bool>> GetKeyComparer()
        {
            return other => this.authentdeviceid == other.authentdeviceid;
        }
        #endregion

        #region Logic
        /// <summary>
        /// Each result pairs a role with an access type stored as acint. Device-level assignments
        /// come first, taken from roledevices with no access-type filter; area-derived entries
        /// follow. Concat keeps duplicates, so a role assigned on both the device and the area
        /// appears twice. Example: two roledevices and a toarea with three roleareas, one of them
        /// NoAccess, give four results, the two device entries first. Both parts are deferred
        /// queries, so nothing runs until the result is enumerated, and ctx must still be usable
        /// then.
        /// </summary>
        public IEnumerable<roleandacint> rolesbydeviceandarea(CsbehereDbContext ctx) {
            var roles = from rd in roledevices
                        select new roleandacint { acint = (short)rd.accesstype, role = rd.role };
            // With no target area, every role in ctx whose access control type is Area and whose
            // rolenoarea exists and is not NoAccess is added, whichever device this is; each pair
            // takes rolenoarea's access type and role.
            if (toarea == null) {
                var roles2 = from r in ctx.roles
                             where r.accesscontroltype == AccessControlLevel.Area
                                 && r.rolenoarea != null
                                 && r.rolenoarea.accesstype != NoAreaAccessType.NoAccess
                             select new roleandacint { acint = (int)r.rolenoarea.accesstype, role = r.rolenoarea.role };
                return roles.Concat(roles2);
            } // toarea exists:
            // With a target area, the area's roleareas supply the extra entries, leaving out those
            // whose access type is NoAccess.
            var roles3 = from ra in toarea.roleareas
                         where ra.accesstype != AreaAccessType.NoAccess
                         select new roleandacint { acint = (short)ra.accesstype, role = ra.role };
            return roles.Concat(roles3);
        }

        #endregion


        #region Metadata
        internal sealed class authentdeviceMetadata : namedMetadataBase
        {
            /// <summary>
            /// Validation rejects a device without a devicegroup; Display supplies the field's
            /// label.
            /// </summary>
            [Required]
            [Display(Name = "Skupina zařízení")]
            public devicegroup devicegroup;

            /// <summary>
            /// Private, so the class only carries attributes and cannot be created from outside.
            /// </summary>
            private authentdeviceMetadata()
            {
            }
        }
        #endregion
    }
}
