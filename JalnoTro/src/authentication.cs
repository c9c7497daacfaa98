/*
 * Records one authentication: the person, key and duty involved, the device, terminal button or
 * relocation rule used, the activity and target area, whether it was accepted, and its request,
 * response and database write times. Every link id is nullable and paired with a navigation
 * property, and setters raise PropertyChanged through SetProperty. Identity is authenticationid
 * alone. DeviceName and DeviceObject inspect the loaded authentdevice, terminal_buttons and
 * relocationrule navigations to report the source, and throw ApplicationException for the
 * combinations they reject.
 */
using Lantavex.Base;
using Lantavex.Entity;
using System;
using System.Data.Entity;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class authentication: BaseModel, IKeyEquatable<authentication>, IComparableByKey<authentication> {
        private int _authenticationid;
        private int? _personkeyid;
        private int? _authentdeviceid;
        private int? _activityid;
        /// <summary>
        /// Non-nullable, so a new instance starts as not accepted until set.
        /// </summary>
        private bool _accepted;
        /// <summary>
        /// requesttime and dbwritetime are plain DateTime values that read as DateTime.MinValue
        /// until set; responsetime is nullable and stays null until assigned.
        /// </summary>
        private DateTime _requesttime;
        private DateTime? _responsetime;
        private DateTime _dbwritetime;
        private int? _personid;
        private int? _persondutyid;
        private int? _toareaid;
        /// <summary>
        /// Two separate worktimechange links, exposed as createdwtc and deletedwtc; each id may be
        /// null independently of the other.
        /// </summary>
        private int? _createdwtcid;
        private int? _deletedwtcid;
        private string _note;
        private float? _chipreadmeandt;
        private float? _chipreadstandarddev;
        private int? _authenticationexportid;
        private int? _terminalbuttonid;
        private AuthType _authtype;
        /// <summary>
        /// Typed short, unlike the int ids above; it pairs with the relocationrule navigation.
        /// </summary>
        private short? _relocationruleid;


        private activity _activity;
        private area _area;
        private authentdevice _authentdevice;
        private worktimechange _createdwtc;
        private worktimechange _deletedwtc;
        private person _person;
        private personkey _personkey;
        private personduty _personduty;
        private authenticationexport _authenticationexport;
        private terminal_buttons _terminal_buttons;
        private relocationrule _relocationrule;

        public int authenticationid {
            get { return _authenticationid; }
            set { SetProperty(ref _authenticationid, value); }
        }
        public int? personkeyid {
            get { return _personkeyid; }
            set { SetProperty(ref _personkeyid, value); }
        }
        public int? authentdeviceid {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value); }
        }
        public int? activityid {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value); }
        }
        public bool accepted {
            get { return _accepted; }
            set { SetProperty(ref _accepted, value); }
        }
        public DateTime requesttime {
            get { return _requesttime; }
            set { SetProperty(ref _requesttime, value); }
        }
        public DateTime? responsetime {
            get { return _responsetime; }
            set { SetProperty(ref _responsetime, value); }
        }
        public DateTime dbwritetime {
            get { return _dbwritetime; }
            set { SetProperty(ref _dbwritetime, value); }
        }
        public int? personid {
            get { return _personid; }
            set { SetProperty(ref _personid, value); }
        }
        public int? persondutyid {
            get { return _persondutyid; }
            set { SetProperty(ref _persondutyid, value); }
        }
        public int? toareaid {
            get { return _toareaid; }
            set { SetProperty(ref _toareaid, value); }
        }
        public int? createdwtcid {
            get { return _createdwtcid; }
            set { SetProperty(ref _createdwtcid, value); }
        }
        public int? deletedwtcid {
            get { return _deletedwtcid; }
            set { SetProperty(ref _deletedwtcid, value); }
        }
        public string note {
            get { return _note; }
            set { SetProperty(ref _note, value); }
        }
        public float? chipreadmeandt {
            get { return _chipreadmeandt; }
            set { SetProperty(ref _chipreadmeandt, value); }
        }
        public float? chipreadstandarddev {
            get { return _chipreadstandarddev; }
            set { SetProperty(ref _chipreadstandarddev, value); }
        }
        public int? authenticationexportid {
            get { return _authenticationexportid; }
            set { SetProperty(ref _authenticationexportid, value); }
        }
        public int? terminalbuttonid {
            get { return _terminalbuttonid; }
            set { SetProperty(ref _terminalbuttonid, value); }
        }
        public AuthType authtype {
            get { return _authtype; }
            set { SetProperty(ref _authtype, value); }
        }
        public short? relocationruleid {
            get { return _relocationruleid; }
            set { SetProperty(ref _relocationruleid, value); }
        }

        public virtual activity activity {
            get { return _activity; }
            set { SetProperty(ref _activity, value); }
        }
        public virtual area area {
            get { return _area; }
            set { SetProperty(ref _area, value); }
        }
        public virtual authentdevice authentdevice {
            get { return _authentdevice; }
            set { SetProperty(ref _authentdevice, value); }
        }
        public virtual worktimechange createdwtc {
            get { return _createdwtc; }
            set { SetProperty(ref _createdwtc, value); }
        }
        public virtual worktimechange deletedwtc {
            get { return _deletedwtc; }
            set { SetProperty(ref _deletedwtc, value); }
        }
        public virtual person person {
            get { return _person; }
            set { SetProperty(ref _person, value); }
        }
        public virtual personkey personkey {
            get { return _personkey; }
            set { SetProperty(ref _personkey, value); }
        }
        public virtual personduty personduty {
            get { return _personduty; }
            set { SetProperty(ref _personduty, value); }
        }
        public virtual authenticationexport authenticationexport {
            get { return _authenticationexport; }
            set { SetProperty(ref _authenticationexport, value); }
        }
        public virtual terminal_buttons terminal_buttons {
            get { return _terminal_buttons; }
            set { SetProperty(ref _terminal_buttons, value); }
        }
        public virtual relocationrule relocationrule {
            get { return _relocationrule; }
            set { SetProperty(ref _relocationrule, value); }
        }

        #region IComparableByKey<authentication> implementation

        /// <summary>
        /// other must not be null; equality uses authenticationid only.
        /// </summary>
        public bool KeyEquals(authentication other) {
            return this.authenticationid == other.authenticationid;
        }

        /// <summary>
        /// Captures this, so authenticationid is read when the expression is evaluated or
        /// translated.
        /// </summary>
        public Expression<Func<authentication, bool>> GetKeyComparer() {
            return other => this.authenticationid == other.authenticationid;
        }
        #endregion

        #region Logic

        /// <summary>
        /// Checks run in the order authentdevice, terminal_buttons, relocationrule, and the first
        /// one present supplies the name. Only authentdevice together with terminal_buttons throws
        /// here; when a relocationrule is present with one of the others, the earlier one's name is
        /// returned. For a terminal button the name comes from its terminal, so
        /// terminal_buttons.terminal must be loaded. Example: with only terminal_buttons set, the
        /// terminal's name is returned; with none of the three, null.
        /// </summary>
        public String DeviceName {
            get {
                if (authentdevice != null) {
                    if (terminal_buttons != null) {
                        // Thrown from a getter, so any binding or code that reads DeviceName on
                        // such a row receives this exception.
                        throw new ApplicationException($"authentication {authenticationid} made using authentication device and terminal simultaneously?!");
                    }
                    return authentdevice.name;
                }
                if (terminal_buttons != null) {
                    return terminal_buttons.terminal.name;
                }
                if (relocationrule != null) {
                    return relocationrule.name;
                }
                return null;
            }
        }

		/// <summary>
		/// Returns the source object itself: an authentdevice, the terminal of a terminal button
		/// rather than the button row, a relocationrule, or null, so callers must test the runtime
		/// type. Unlike DeviceName, any two of the three sources set together throw
		/// ApplicationException.
		/// </summary>
		public object DeviceObject {
			get {
				if (authentdevice != null) {
					if (terminal_buttons != null || relocationrule != null) {
						throw new ApplicationException($"authentication {authenticationid} made using authentication device and terminal/relocationrule simultaneously?!");
					}
					return authentdevice;
				}
				// Reached only when authentdevice is null, so this check completes the pairwise
				// rule for terminal_buttons and relocationrule.
				if (terminal_buttons != null) {
					if (relocationrule != null) {
						throw new ApplicationException($"authentication {authenticationid} made using terminal and relocationrule simultaneously?!");
					}
					return terminal_buttons.terminal;
				}
				if (relocationrule != null) {
					return relocationrule;
				}
				return null;
			}
		}

		#endregion

	}
}
