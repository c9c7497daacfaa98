/*
 * Models one person's current state as an entity keyed by personid. It holds a few person fields,
 * the team and group, the time of the state, the area, activity and device or terminal-button ids,
 * and the matching navigations. DeviceName combines the device and terminal-button navigations
 * into one display name. Properties write through BaseModel.SetProperty, and KeyEquals and
 * GetKeyComparer compare personid alone.
 */
namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using Lantavex.Entity;
    using Lantavex.Base;

    /// <summary>
    /// Where a person is now: the area they entered last, their current activity and the device or
    /// terminal button of their last passage. One row per person, keyed by personid.
    /// </summary>
    public class personstate : BaseModel, IKeyEquatable<personstate>, IComparableByKey<personstate>
    {
        /// <summary>
        /// This is also the only field that KeyEquals and GetKeyComparer read.
        /// </summary>
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }

        /// <summary>
        /// firstname, lastname and nick are stored in their own fields, apart from the person
        /// navigation, and the class does not fill them from it.
        /// </summary>
        public string firstname
        {
            get { return _firstname; }
            set { SetProperty(ref _firstname, value, "firstname"); }
        }
        public string lastname
        {
            get { return _lastname; }
            set { SetProperty(ref _lastname, value, "lastname"); }
        }
        public string nick
        {
            get { return _nick; }
            set { SetProperty(ref _nick, value, "nick"); }
        }
        /// <summary>
        /// teamid is a plain int while persongroupid may be null, so a state always carries a team
        /// id but not necessarily a group id.
        /// </summary>
        public int teamid
        {
            get { return _teamid; }
            set { SetProperty(ref _teamid, value, "teamid"); }
        }

        public Nullable<int> persongroupid
        {
            get { return _persongroupid; }
            set { SetProperty(ref _persongroupid, value, "persongroupid"); }
        }
        /// <summary>
        /// Time of the passage that set the current state; null when the person has none.
        /// </summary>
        public Nullable<DateTime> fromtime
        {
            get { return _fromtime; }
            set { SetProperty(ref _fromtime, value, "fromtime"); }
        }
        /// <summary>
        /// Its navigation is the area property below. Each id here has a navigation that the class
        /// sets independently of the id.
        /// </summary>
        public Nullable<int> toareaid
        {
            get { return _toareaid; }
            set { SetProperty(ref _toareaid, value, "toareaid"); }
        }

        public Nullable<int> activityid
        {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value, "activityid"); }
        }

        /// <summary>
        /// DeviceName reads the authentdevice and terminal_buttons navigations, not these ids, so
        /// it stays null while only the ids are set.
        /// </summary>
        public Nullable<int> authentdeviceid
        {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value, "authentdeviceid"); }
        }

        public Nullable<int> terminalbuttonid
        {
            get { return _terminalbuttonid; }
            set { SetProperty(ref _terminalbuttonid, value, "terminalbuttonid"); }
        }

        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual area area
        {
            get { return _area; }
            set { SetProperty(ref _area, value, "area"); }
        }

        public virtual activity activity
        {
            get { return _activity; }
            set { SetProperty(ref _activity, value, "activity"); }
        }

        /// <summary>
        /// DeviceName uses this device's name first. When the device or its name is null, it takes
        /// terminal_buttons.terminal.name instead, and it is null if that chain also breaks.
        /// </summary>
        public virtual authentdevice authentdevice
        {
            get { return _authentdevice; }
            set { SetProperty(ref _authentdevice, value, "authentdevice"); }
        }

        public virtual terminal_buttons terminal_buttons
        {
            get { return _terminal_buttons; }
            set { SetProperty(ref _terminal_buttons, value, "terminal_buttons"); }
        }

        private int _personid;
        private string _firstname;
        private string _lastname;
        private string _nick;
        private int _teamid;
        private Nullable<int> _persongroupid;
        private Nullable<DateTime> _fromtime;
        private Nullable<int> _toareaid;
        private Nullable<int> _activityid;
        private Nullable<int> _authentdeviceid;
        private Nullable<int> _terminalbuttonid;
        private person _person;
        private area _area;
        private activity _activity;
        private authentdevice _authentdevice;
        private terminal_buttons _terminal_buttons;

        /// <summary>
        /// The reader or, for a terminal button, the terminal of the person's last passage.
        /// </summary>
        public string DeviceName => authentdevice?.name ?? terminal_buttons?.terminal?.name;

        public bool KeyEquals(personstate other)
        {
            // Only personid decides; other must not be null.
            return this.personid == other.personid;
        }

        public System.Linq.Expressions.Expression<Func<personstate, bool>> GetKeyComparer()
        {
            // The expression captures this state and reads its personid when evaluated, for use in
            // a query's Where clause.
            return other => this.personid == other.personid;
        }
    }
}
