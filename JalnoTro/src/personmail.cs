/*
 * Models a person's e-mail address as an entity with a key, the owning person, notification
 * switches and four collections of linked devices and mail logs. Every property writes through
 * BaseModel.SetProperty, passing its own name as a string. ValidateEmailAdress is a static check
 * that can be run before an address is stored in mail, and KeyEquals and GetKeyComparer compare
 * personmailid alone.
 */
namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;
    using Lantavex.Entity;
    using Lantavex.Base;

    /// <summary>
    /// An e-mail address of a person and what is sent to it: passages at the chosen devices (at most
    /// once per RechargeTime), a late shift begin, block presences waiting for authorization.
    /// </summary>
    public class personmail : BaseModel, IKeyEquatable<personmail>, IComparableByKey<personmail>
    {
        /// <summary>
        /// The four collections start empty and non-null, so linked rows can be added to a new
        /// address straight away.
        /// </summary>
        public personmail()
        {
            authentdevices = new ObservableCollection<authentdevice>();
            personmaillogs = new ObservableCollection<personmaillog>();
            personmaillog_shiftbegin = new ObservableCollection<personmaillog_shiftbegin>();
            personmaillog_blockpresence = new ObservableCollection<personmaillog_blockpresence>();
        }

        public int personmailid
        {
            get { return _personmailid; }
            // The literal passed to SetProperty names the property, but the compiler does not tie
            // the two together, so renaming the property leaves the literal unchanged.
            set { SetProperty(ref _personmailid, value, "personmailid"); }
        }

        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }

        public string mail
        {
            get { return _mail; }
            set { SetProperty(ref _mail, value, "mail"); }
        }

        /// <summary>
        /// Nullable: null means no time is stored, and the class only holds this value without
        /// setting it anywhere itself.
        /// </summary>
        public Nullable<DateTime> rechargingtill
        {
            get { return _rechargingtill; }
            set { SetProperty(ref _rechargingtill, value, "rechargingtill"); }
        }

        /// <summary>
        /// A plain TimeSpan, so a new address starts with TimeSpan.Zero until a value is assigned.
        /// </summary>
        public TimeSpan RechargeTime
        {
            get { return _RechargeTime; }
            set { SetProperty(ref _RechargeTime, value, "RechargeTime"); }
        }

        public bool notifyshiftbegin
        {
            get { return _notifyshiftbegin; }
            set { SetProperty(ref _notifyshiftbegin, value, "notifyshiftbegin"); }
        }

        public bool notifyblockpresencetoauthorize
        {
            get { return _notifyblockpresencetoauthorize; }
            set { SetProperty(ref _notifyblockpresencetoauthorize, value, "notifyblockpresencetoauthorize"); }
        }

        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual ICollection<authentdevice> authentdevices
        {
            get { return _authentdevices; }
            set { SetProperty(ref _authentdevices, value, "authentdevices"); }
        }

        public virtual ICollection<personmaillog> personmaillogs
        {
            get { return _personmaillogs; }
            set { SetProperty(ref _personmaillogs, value, "personmaillogs"); }
        }

        public virtual ICollection<personmaillog_shiftbegin> personmaillog_shiftbegin
        {
            get { return _personmaillog_shiftbegin; }
            set { SetProperty(ref _personmaillog_shiftbegin, value, "personmaillog_shiftbegin"); }
        }

        public virtual ICollection<personmaillog_blockpresence> personmaillog_blockpresence
        {
            get { return _personmaillog_blockpresence; }
            set { SetProperty(ref _personmaillog_blockpresence, value, "personmaillog_blockpresence"); }
        }

        /// <summary>
        /// These backing fields are written only through SetProperty in the property setters, never
        /// directly, within this class.
        /// </summary>
        private int _personmailid;
        private int _personid;
        private string _mail;
        private Nullable<DateTime> _rechargingtill;
        private TimeSpan _RechargeTime;
        private bool _notifyshiftbegin;
        private bool _notifyblockpresencetoauthorize;
        private person _person;
        private ICollection<authentdevice> _authentdevices;
        private ICollection<personmaillog> _personmaillogs;
        private ICollection<personmaillog_shiftbegin> _personmaillog_shiftbegin;
        private ICollection<personmaillog_blockpresence> _personmaillog_blockpresence;

        /// <summary>
        /// True for one address of the form local@domain.tld, with no spaces.
        /// </summary>
        public static bool ValidateEmailAdress(string address)
        {
            return address != null && Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public bool KeyEquals(personmail other)
        {
            // Only personmailid decides; other must not be null.
            return this.personmailid == other.personmailid;
        }

        public System.Linq.Expressions.Expression<Func<personmail, bool>> GetKeyComparer()
        {
            // The expression captures this object and reads its personmailid when evaluated, so it
            // can be used in a query's Where clause.
            return other => this.personmailid == other.personmailid;
        }
    }
}
