/*
 * Defines a role. It holds a name, a set of boolean flags, an AccessControlLevel, a
 * KeepVacationMode with an optional date range, and navigation collections that link the role to
 * module access entries, other roles, teams, role areas, activities, persons, devices,
 * controllers, person groups and terminal buttons. Each property setter stores its value through
 * BaseModel's SetProperty under its own name. The constructor fills every collection with an empty
 * ObservableCollection but leaves the single rolenoarea reference null. Key equality and the key
 * predicate use roleid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace JalnoTro
{
    /// <summary>
    /// MetadataType attaches the attributes declared on namedMetadataBase to the members of this
    /// class that have matching names.
    /// </summary>
    [MetadataType(typeof(namedMetadataBase))]
    public class role : BaseModel, Lantavex.Entity.IKeyEquatable<role>, Lantavex.Base.IComparableByKey<role>
    {
        /// <summary>
        /// Key field, declared as int; relocationrule uses a short key instead.
        /// </summary>
        private int _roleid;
        private string _name;
        /// <summary>
        /// The constructor sets none of the boolean flags from here to swdooropening, so on a new
        /// role each of them starts false.
        /// </summary>
        private bool _everybody;
        /// <summary>
        /// Not set in the constructor, so a new role holds the zero value of AccessControlLevel
        /// until it is assigned.
        /// </summary>
        private JalnoTro.AccessControlLevel _accesscontroltype;
        private bool _terminaladministration;
        private bool _swaccess_mobile;
        private bool _swaccess_desktop;
        private bool _swaccess_www;
        private bool _caneditownpresence;
        private bool _swdooropening;
        /// <summary>
        /// Also left unset by the constructor, so it starts at the zero value of KeepVacationMode.
        /// </summary>
        private JalnoTro.KeepVacationMode _keepvacationmode;
        /// <summary>
        /// Both bounds are optional. Neither setter compares the two dates, so any pair is stored
        /// as given, including one where only a single bound is set or where from lies after to.
        /// </summary>
        private Nullable<System.DateTime> _keepvacationsfrom;
        private Nullable<System.DateTime> _keepvacationsto;
        private System.Collections.Generic.ICollection<JalnoTro.rolemoduleaccess> _rolemoduleaccesses;
        private System.Collections.Generic.ICollection<JalnoTro.rolerole> _roleroles;
        /// <summary>
        /// roleroles and roleroles1 are two separate collections of the same rolerole type. This
        /// class does not copy or mirror entries from one into the other.
        /// </summary>
        private System.Collections.Generic.ICollection<JalnoTro.rolerole> _roleroles1;
        private System.Collections.Generic.ICollection<JalnoTro.team> _teams;
        private System.Collections.Generic.ICollection<JalnoTro.rolearea> _roleareas;
        /// <summary>
        /// The same pattern as the two rolerole collections: two independent collections of
        /// rolearea.
        /// </summary>
        private System.Collections.Generic.ICollection<JalnoTro.rolearea> _roleareas1;
        private System.Collections.Generic.ICollection<JalnoTro.activity> _activities;
        private System.Collections.Generic.ICollection<JalnoTro.person> _persons;
        private System.Collections.Generic.ICollection<JalnoTro.roledevice> _roledevices;
        /// <summary>
        /// A single reference, not a collection, so the constructor does not create it and it stays
        /// null until it is assigned or loaded.
        /// </summary>
        private JalnoTro.rolenoarea _rolenoarea;
        private System.Collections.Generic.ICollection<JalnoTro.person_allroles> _person_allroles;
        private System.Collections.Generic.ICollection<JalnoTro.rolecontroller> _rolecontrollers;
        private System.Collections.Generic.ICollection<JalnoTro.persongroup> _persongroups;
        private System.Collections.Generic.ICollection<JalnoTro.roleterminalbutton> _roleterminalbuttons;

        /// <summary>
        /// Creates one empty ObservableCollection for every collection property, so code that
        /// builds a new role can add related items straight away. Each assignment goes through the
        /// property setter rather than the field.
        /// </summary>
        public role()
        {
            rolemoduleaccesses = new ObservableCollection<rolemoduleaccess>();
            roleroles = new ObservableCollection<rolerole>();
            roleroles1 = new ObservableCollection<rolerole>();
            teams = new ObservableCollection<team>();
            roleareas = new ObservableCollection<rolearea>();
            roleareas1 = new ObservableCollection<rolearea>();
            activities = new ObservableCollection<activity>();
            persons = new ObservableCollection<person>();
            roledevices = new ObservableCollection<roledevice>();
            // The this. prefix makes no difference; this line assigns through the same setter as
            // its neighbours.
            this.person_allroles = new ObservableCollection<person_allroles>();
            rolecontrollers = new ObservableCollection<rolecontroller>();
            persongroups = new ObservableCollection<persongroup>();
            roleterminalbuttons = new ObservableCollection<roleterminalbutton>();
        }


        #region Primitive Properties

        public int roleid
        {
            get { return _roleid; }
            set { SetProperty(ref _roleid, value, "roleid"); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "name"); }
        }

        public bool everybody
        {
            get { return _everybody; }
            set { SetProperty(ref _everybody, value, "everybody"); }
        }

        public JalnoTro.AccessControlLevel accesscontroltype
        {
            get { return _accesscontroltype; }
            set { SetProperty(ref _accesscontroltype, value, "accesscontroltype"); }
        }

        public bool terminaladministration
        {
            get { return _terminaladministration; }
            set { SetProperty(ref _terminaladministration, value, "terminaladministration"); }
        }

        public bool swaccess_mobile
        {
            get { return _swaccess_mobile; }
            set { SetProperty(ref _swaccess_mobile, value, "swaccess_mobile"); }
        }

        public bool swaccess_desktop
        {
            get { return _swaccess_desktop; }
            set { SetProperty(ref _swaccess_desktop, value, "swaccess_desktop"); }
        }

        public bool swaccess_www
        {
            get { return _swaccess_www; }
            set { SetProperty(ref _swaccess_www, value, "swaccess_www"); }
        }

        public bool caneditownpresence
        {
            get { return _caneditownpresence; }
            set { SetProperty(ref _caneditownpresence, value, "caneditownpresence"); }
        }

        public bool swdooropening
        {
            get { return _swdooropening; }
            set { SetProperty(ref _swdooropening, value, "swdooropening"); }
        }

        public JalnoTro.KeepVacationMode keepvacationmode
        {
            get { return _keepvacationmode; }
            set { SetProperty(ref _keepvacationmode, value, "keepvacationmode"); }
        }

        public Nullable<System.DateTime> keepvacationsfrom
        {
            get { return _keepvacationsfrom; }
            set { SetProperty(ref _keepvacationsfrom, value, "keepvacationsfrom"); }
        }

        public Nullable<System.DateTime> keepvacationsto
        {
            get { return _keepvacationsto; }
            set { SetProperty(ref _keepvacationsto, value, "keepvacationsto"); }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// A collection setter swaps the whole instance. If null is assigned it stays null, because
        /// only the constructor creates the empty defaults.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<JalnoTro.rolemoduleaccess> rolemoduleaccesses
        {
            get { return _rolemoduleaccesses; }
            set { SetProperty(ref _rolemoduleaccesses, value, "rolemoduleaccesses"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.rolerole> roleroles
        {
            get { return _roleroles; }
            set { SetProperty(ref _roleroles, value, "roleroles"); }
        }

        /// <summary>
        /// The second rolerole collection. It is initialized and replaced exactly like roleroles.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<JalnoTro.rolerole> roleroles1
        {
            get { return _roleroles1; }
            set { SetProperty(ref _roleroles1, value, "roleroles1"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.team> teams
        {
            get { return _teams; }
            set { SetProperty(ref _teams, value, "teams"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.rolearea> roleareas
        {
            get { return _roleareas; }
            set { SetProperty(ref _roleareas, value, "roleareas"); }
        }

        /// <summary>
        /// The second rolearea collection, handled exactly like roleareas.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<JalnoTro.rolearea> roleareas1
        {
            get { return _roleareas1; }
            set { SetProperty(ref _roleareas1, value, "roleareas1"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.activity> activities
        {
            get { return _activities; }
            set { SetProperty(ref _activities, value, "activities"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.person> persons
        {
            get { return _persons; }
            set { SetProperty(ref _persons, value, "persons"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.roledevice> roledevices
        {
            get { return _roledevices; }
            set { SetProperty(ref _roledevices, value, "roledevices"); }
        }

        /// <summary>
        /// Unlike the collection properties, this may be null on a fresh role, so readers must
        /// check it before using its members.
        /// </summary>
        public virtual JalnoTro.rolenoarea rolenoarea
        {
            get { return _rolenoarea; }
            set { SetProperty(ref _rolenoarea, value, "rolenoarea"); }
        }

        /// <summary>
        /// Initialized in the constructor like the other collections, although the assignment there
        /// is written with this.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<JalnoTro.person_allroles> person_allroles
        {
            get { return _person_allroles; }
            set { SetProperty(ref _person_allroles, value, "person_allroles"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.rolecontroller> rolecontrollers
        {
            get { return _rolecontrollers; }
            set { SetProperty(ref _rolecontrollers, value, "rolecontrollers"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.persongroup> persongroups
        {
            get { return _persongroups; }
            set { SetProperty(ref _persongroups, value, "persongroups"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.roleterminalbutton> roleterminalbuttons
        {
            get { return _roleterminalbuttons; }
            set { SetProperty(ref _roleterminalbuttons, value, "roleterminalbuttons"); }
        }
        #endregion


        #region IEquatable implementation

        public bool KeyEquals(JalnoTro.role other)
        {
            // Compares roleid only, so roles with the same id are key-equal whatever their other
            // fields hold. other is dereferenced directly, so it must not be null.
            return (this.roleid == other.roleid);
        }

        public Expression<Func<JalnoTro.role, bool>> GetKeyComparer()
        {
            // Builds the same roleid test as an expression tree for use as a query predicate. The
            // lambda captures this instance rather than a copied id.
            return other => (this.roleid == other.roleid);
        }

        #endregion

    }
}
