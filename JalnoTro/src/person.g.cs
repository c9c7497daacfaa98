using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Lantavex.Base;
using Lantavex.Entity;

namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public partial class person : IKeyEquatable<person>, IComparableByKey<person>
    {
        public person()
        {
            this.manualworktimes = new System.Collections.ObjectModel.ObservableCollection<manualworktime>();
            this.manualworktimes1 = new System.Collections.ObjectModel.ObservableCollection<manualworktime>();
            this.personkeys = new System.Collections.ObjectModel.ObservableCollection<personkey>();
            this.personmodulefavourites = new System.Collections.ObjectModel.ObservableCollection<personmodulefavourite>();
            this.activities = new System.Collections.ObjectModel.ObservableCollection<activity>();
            this.roles = new System.Collections.ObjectModel.ObservableCollection<role>();
            this.masterpersons = new System.Collections.ObjectModel.ObservableCollection<visibleperson>();
            this.personduties = new System.Collections.ObjectModel.ObservableCollection<personduty>();
            this.authentications = new System.Collections.ObjectModel.ObservableCollection<authentication>();
            this.createdworktimechanges = new System.Collections.ObjectModel.ObservableCollection<worktimechange>();
            this.createdvacations = new System.Collections.ObjectModel.ObservableCollection<vacation>();
            this.changedvacations = new System.Collections.ObjectModel.ObservableCollection<vacation>();
            this.worktimechanges = new System.Collections.ObjectModel.ObservableCollection<worktimechange>();
            this.persongridsorts = new System.Collections.ObjectModel.ObservableCollection<persongridsort>();
            this.personmails = new System.Collections.ObjectModel.ObservableCollection<personmail>();
            this.person_allroles = new System.Collections.ObjectModel.ObservableCollection<person_allroles>();
            this.persongridoptions = new System.Collections.ObjectModel.ObservableCollection<persongridoption>();
            this.personcontrollerfavourites = new System.Collections.ObjectModel.ObservableCollection<personcontrollerfavourite>();
            this.authenticationexports = new System.Collections.ObjectModel.ObservableCollection<authenticationexport>();
            this.personalternatenrs = new System.Collections.ObjectModel.ObservableCollection<personalternatenr>();
            this.personkeyassignmenthistories = new System.Collections.ObjectModel.ObservableCollection<personkeyassignmenthistory>();
            this.personcheckboxes = new System.Collections.ObjectModel.ObservableCollection<personcheckbox>();
            this.personints = new System.Collections.ObjectModel.ObservableCollection<personint>();
            this.personsettingssets = new System.Collections.ObjectModel.ObservableCollection<personsettingsset>();
            this.personsettingspersons = new System.Collections.ObjectModel.ObservableCollection<personsettingsperson>();
            this.effauthentications = new System.Collections.ObjectModel.ObservableCollection<effauthentication>();
            this.person_allactivities = new System.Collections.ObjectModel.ObservableCollection<person_allactivities>();
            this.visiblepersons = new System.Collections.ObjectModel.ObservableCollection<visibleperson>();
            this.personstdactivities = new System.Collections.ObjectModel.ObservableCollection<personstdactivity>();
            this.dooropenings = new System.Collections.ObjectModel.ObservableCollection<dooropening>();
            this.presenceauthorizations = new System.Collections.ObjectModel.ObservableCollection<presenceauthorization>();
            this.signals = new System.Collections.ObjectModel.ObservableCollection<signal>();
            this.relatedpersons = new System.Collections.ObjectModel.ObservableCollection<relatedperson>();
            this.masterpersons1 = new System.Collections.ObjectModel.ObservableCollection<relatedperson>();
            this.mobileappdooropentime = ((short)(2000));
        }
        /// <summary>
        ///user ID
        /// </summary>
        public int personid {
            get {
                return this._personid;
            }
            set {
                this.SetProperty(ref this._personid, value, "personid");
            }
        }

        private int _personid;

        /// <summary>
        ///short name of user
        /// </summary>
        public string nick {
            get {
                return this._nick;
            }
            set {
                this.SetProperty(ref this._nick, value, "nick");
            }
        }

        private string _nick;

        public string passwordsalt {
            get {
                return this._passwordsalt;
            }
            set {
                this.SetProperty(ref this._passwordsalt, value, "passwordsalt");
            }
        }

        private string _passwordsalt;

        public byte[] passwordhash {
            get {
                return this._passwordhash;
            }
            set {
                this.SetProperty(ref this._passwordhash, value, "passwordhash");
            }
        }

        private byte[] _passwordhash;

        /// <summary>
        ///first name of user
        /// </summary>
        public string firstname {
            get {
                return this._firstname;
            }
            set {
                this.SetProperty(ref this._firstname, value, "firstname");
            }
        }

        private string _firstname;

        /// <summary>
        ///last name of user
        /// </summary>
        public string lastname {
            get {
                return this._lastname;
            }
            set {
                this.SetProperty(ref this._lastname, value, "lastname");
            }
        }

        private string _lastname;

        /// <summary>
        ///id of department
        /// </summary>
        public int teamid {
            get {
                return this._teamid;
            }
            set {
                this.SetProperty(ref this._teamid, value, "teamid");
            }
        }

        private int _teamid;

        public Nullable<int> worktimeroundingid {
            get {
                return this._worktimeroundingid;
            }
            set {
                this.SetProperty(ref this._worktimeroundingid, value, "worktimeroundingid");
            }
        }

        private Nullable<int> _worktimeroundingid;

        public bool notifications_fromvisible {
            get {
                return this._notifications_fromvisible;
            }
            set {
                this.SetProperty(ref this._notifications_fromvisible, value, "notifications_fromvisible");
            }
        }

        private bool _notifications_fromvisible;

        public bool notifications_fromunknown {
            get {
                return this._notifications_fromunknown;
            }
            set {
                this.SetProperty(ref this._notifications_fromunknown, value, "notifications_fromunknown");
            }
        }

        private bool _notifications_fromunknown;

        public Nullable<int> persongroupid {
            get {
                return this._persongroupid;
            }
            set {
                this.SetProperty(ref this._persongroupid, value, "persongroupid");
            }
        }

        private Nullable<int> _persongroupid;

        public string personalnr {
            get {
                return this._personalnr;
            }
            set {
                this.SetProperty(ref this._personalnr, value, "personalnr");
            }
        }

        private string _personalnr;

        public string greeting {
            get {
                return this._greeting;
            }
            set {
                this.SetProperty(ref this._greeting, value, "greeting");
            }
        }

        private string _greeting;

        public string mainexternalnr {
            get {
                return this._mainexternalnr;
            }
            set {
                this.SetProperty(ref this._mainexternalnr, value, "mainexternalnr");
            }
        }

        private string _mainexternalnr;

        public Nullable<System.DateTime> deactivatedon {
            get {
                return this._deactivatedon;
            }
            set {
                this.SetProperty(ref this._deactivatedon, value, "deactivatedon");
            }
        }

        private Nullable<System.DateTime> _deactivatedon;

        public short mobileappdooropentime {
            get {
                return this._mobileappdooropentime;
            }
            set {
                this.SetProperty(ref this._mobileappdooropentime, value, "mobileappdooropentime");
            }
        }

        private short _mobileappdooropentime;

        public bool notifications_fromselected {
            get {
                return this._notifications_fromselected;
            }
            set {
                this.SetProperty(ref this._notifications_fromselected, value, "notifications_fromselected");
            }
        }

        private bool _notifications_fromselected;

        public string logintoken {
            get {
                return this._logintoken;
            }
            set {
                this.SetProperty(ref this._logintoken, value, "logintoken");
            }
        }

        private string _logintoken;

        public Nullable<System.DateTime> logintokenvalidto {
            get {
                return this._logintokenvalidto;
            }
            set {
                this.SetProperty(ref this._logintokenvalidto, value, "logintokenvalidto");
            }
        }

        private Nullable<System.DateTime> _logintokenvalidto;

        public AppDoorOpenMode appdooropenmode {
            get {
                return this._appdooropenmode;
            }
            set {
                this.SetProperty(ref this._appdooropenmode, value, "appdooropenmode");
            }
        }

        private AppDoorOpenMode _appdooropenmode;

        public virtual System.Collections.Generic.ICollection<manualworktime> manualworktimes {
            get {
                return this._manualworktimes;
            }
            set {
                this.SetProperty(ref this._manualworktimes, value, "manualworktimes");
            }
        }

        private System.Collections.Generic.ICollection<manualworktime> _manualworktimes;

        public virtual System.Collections.Generic.ICollection<manualworktime> manualworktimes1 {
            get {
                return this._manualworktimes1;
            }
            set {
                this.SetProperty(ref this._manualworktimes1, value, "manualworktimes1");
            }
        }

        private System.Collections.Generic.ICollection<manualworktime> _manualworktimes1;

        /// <summary>
        ///linked keys of actual person
        /// </summary>
        public virtual System.Collections.Generic.ICollection<personkey> personkeys {
            get {
                return this._personkeys;
            }
            set {
                this.SetProperty(ref this._personkeys, value, "personkeys");
            }
        }

        private System.Collections.Generic.ICollection<personkey> _personkeys;

        /// <summary>
        ///links to pages (controllers) which user uses often
        /// </summary>
        public virtual System.Collections.Generic.ICollection<personmodulefavourite> personmodulefavourites {
            get {
                return this._personmodulefavourites;
            }
            set {
                this.SetProperty(ref this._personmodulefavourites, value, "personmodulefavourites");
            }
        }

        private System.Collections.Generic.ICollection<personmodulefavourite> _personmodulefavourites;

        /// <summary>
        ///department of employee
        /// </summary>
        public virtual team team {
            get {
                return this._team;
            }
            set {
                this.SetProperty(ref this._team, value, "team");
            }
        }

        private team _team;

        public virtual worktimerounding worktimerounding {
            get {
                return this._worktimerounding;
            }
            set {
                this.SetProperty(ref this._worktimerounding, value, "worktimerounding");
            }
        }

        private worktimerounding _worktimerounding;

        /// <summary>
        ///In which activites we can register worktime of this person 
        /// </summary>
        public virtual System.Collections.Generic.ICollection<activity> activities {
            get {
                return this._activities;
            }
            set {
                this.SetProperty(ref this._activities, value, "activities");
            }
        }

        private System.Collections.Generic.ICollection<activity> _activities;

        /// <summary>
        ///Roles linked to person
        /// </summary>
        public virtual System.Collections.Generic.ICollection<role> roles {
            get {
                return this._roles;
            }
            set {
                this.SetProperty(ref this._roles, value, "roles");
            }
        }

        private System.Collections.Generic.ICollection<role> _roles;

        /// <summary>
        ///Persons who can see invisible person
        /// </summary>
        public virtual System.Collections.Generic.ICollection<visibleperson> masterpersons {
            get {
                return this._masterpersons;
            }
            set {
                this.SetProperty(ref this._masterpersons, value, "masterpersons");
            }
        }

        private System.Collections.Generic.ICollection<visibleperson> _masterpersons;

        /// <summary>
        ///Granted duties
        /// </summary>
        public virtual System.Collections.Generic.ICollection<personduty> personduties {
            get {
                return this._personduties;
            }
            set {
                this.SetProperty(ref this._personduties, value, "personduties");
            }
        }

        private System.Collections.Generic.ICollection<personduty> _personduties;

        public virtual personstate personstate {
            get {
                return this._personstate;
            }
            set {
                this.SetProperty(ref this._personstate, value, "personstate");
            }
        }

        private personstate _personstate;

        /// <summary>
        ///login rights
        /// </summary>
        public virtual System.Collections.Generic.ICollection<authentication> authentications {
            get {
                return this._authentications;
            }
            set {
                this.SetProperty(ref this._authentications, value, "authentications");
            }
        }

        private System.Collections.Generic.ICollection<authentication> _authentications;

        public virtual System.Collections.Generic.ICollection<worktimechange> createdworktimechanges {
            get {
                return this._createdworktimechanges;
            }
            set {
                this.SetProperty(ref this._createdworktimechanges, value, "createdworktimechanges");
            }
        }

        private System.Collections.Generic.ICollection<worktimechange> _createdworktimechanges;

        public virtual System.Collections.Generic.ICollection<vacation> createdvacations {
            get {
                return this._createdvacations;
            }
            set {
                this.SetProperty(ref this._createdvacations, value, "createdvacations");
            }
        }

        private System.Collections.Generic.ICollection<vacation> _createdvacations;

        public virtual System.Collections.Generic.ICollection<vacation> changedvacations {
            get {
                return this._changedvacations;
            }
            set {
                this.SetProperty(ref this._changedvacations, value, "changedvacations");
            }
        }

        private System.Collections.Generic.ICollection<vacation> _changedvacations;

        public virtual System.Collections.Generic.ICollection<worktimechange> worktimechanges {
            get {
                return this._worktimechanges;
            }
            set {
                this.SetProperty(ref this._worktimechanges, value, "worktimechanges");
            }
        }

        private System.Collections.Generic.ICollection<worktimechange> _worktimechanges;

        public virtual System.Collections.Generic.ICollection<persongridsort> persongridsorts {
            get {
                return this._persongridsorts;
            }
            set {
                this.SetProperty(ref this._persongridsorts, value, "persongridsorts");
            }
        }

        private System.Collections.Generic.ICollection<persongridsort> _persongridsorts;

        public virtual persongroup persongroup {
            get {
                return this._persongroup;
            }
            set {
                this.SetProperty(ref this._persongroup, value, "persongroup");
            }
        }

        private persongroup _persongroup;

        public virtual System.Collections.Generic.ICollection<personmail> personmails {
            get {
                return this._personmails;
            }
            set {
                this.SetProperty(ref this._personmails, value, "personmails");
            }
        }

        private System.Collections.Generic.ICollection<personmail> _personmails;

        public virtual System.Collections.Generic.ICollection<person_allroles> person_allroles {
            get {
                return this._person_allroles;
            }
            set {
                this.SetProperty(ref this._person_allroles, value, "person_allroles");
            }
        }

        private System.Collections.Generic.ICollection<person_allroles> _person_allroles;

        public virtual System.Collections.Generic.ICollection<persongridoption> persongridoptions {
            get {
                return this._persongridoptions;
            }
            set {
                this.SetProperty(ref this._persongridoptions, value, "persongridoptions");
            }
        }

        private System.Collections.Generic.ICollection<persongridoption> _persongridoptions;

        public virtual System.Collections.Generic.ICollection<personcontrollerfavourite> personcontrollerfavourites {
            get {
                return this._personcontrollerfavourites;
            }
            set {
                this.SetProperty(ref this._personcontrollerfavourites, value, "personcontrollerfavourites");
            }
        }

        private System.Collections.Generic.ICollection<personcontrollerfavourite> _personcontrollerfavourites;

        public virtual System.Collections.Generic.ICollection<authenticationexport> authenticationexports {
            get {
                return this._authenticationexports;
            }
            set {
                this.SetProperty(ref this._authenticationexports, value, "authenticationexports");
            }
        }

        private System.Collections.Generic.ICollection<authenticationexport> _authenticationexports;

        public virtual System.Collections.Generic.ICollection<personalternatenr> personalternatenrs {
            get {
                return this._personalternatenrs;
            }
            set {
                this.SetProperty(ref this._personalternatenrs, value, "personalternatenrs");
            }
        }

        private System.Collections.Generic.ICollection<personalternatenr> _personalternatenrs;

        public virtual System.Collections.Generic.ICollection<personkeyassignmenthistory> personkeyassignmenthistories {
            get {
                return this._personkeyassignmenthistories;
            }
            set {
                this.SetProperty(ref this._personkeyassignmenthistories, value, "personkeyassignmenthistories");
            }
        }

        private System.Collections.Generic.ICollection<personkeyassignmenthistory> _personkeyassignmenthistories;

        public virtual System.Collections.Generic.ICollection<personcheckbox> personcheckboxes {
            get {
                return this._personcheckboxes;
            }
            set {
                this.SetProperty(ref this._personcheckboxes, value, "personcheckboxes");
            }
        }

        private System.Collections.Generic.ICollection<personcheckbox> _personcheckboxes;

        public virtual System.Collections.Generic.ICollection<personint> personints {
            get {
                return this._personints;
            }
            set {
                this.SetProperty(ref this._personints, value, "personints");
            }
        }

        private System.Collections.Generic.ICollection<personint> _personints;

        public virtual System.Collections.Generic.ICollection<personsettingsset> personsettingssets {
            get {
                return this._personsettingssets;
            }
            set {
                this.SetProperty(ref this._personsettingssets, value, "personsettingssets");
            }
        }

        private System.Collections.Generic.ICollection<personsettingsset> _personsettingssets;

        public virtual System.Collections.Generic.ICollection<personsettingsperson> personsettingspersons {
            get {
                return this._personsettingspersons;
            }
            set {
                this.SetProperty(ref this._personsettingspersons, value, "personsettingspersons");
            }
        }

        private System.Collections.Generic.ICollection<personsettingsperson> _personsettingspersons;

        public virtual System.Collections.Generic.ICollection<effauthentication> effauthentications {
            get {
                return this._effauthentications;
            }
            set {
                this.SetProperty(ref this._effauthentications, value, "effauthentications");
            }
        }

        private System.Collections.Generic.ICollection<effauthentication> _effauthentications;

        public virtual System.Collections.Generic.ICollection<person_allactivities> person_allactivities {
            get {
                return this._person_allactivities;
            }
            set {
                this.SetProperty(ref this._person_allactivities, value, "person_allactivities");
            }
        }

        private System.Collections.Generic.ICollection<person_allactivities> _person_allactivities;

        public virtual System.Collections.Generic.ICollection<visibleperson> visiblepersons {
            get {
                return this._visiblepersons;
            }
            set {
                this.SetProperty(ref this._visiblepersons, value, "visiblepersons");
            }
        }

        private System.Collections.Generic.ICollection<visibleperson> _visiblepersons;

        public virtual System.Collections.Generic.ICollection<personstdactivity> personstdactivities {
            get {
                return this._personstdactivities;
            }
            set {
                this.SetProperty(ref this._personstdactivities, value, "personstdactivities");
            }
        }

        private System.Collections.Generic.ICollection<personstdactivity> _personstdactivities;

        public virtual System.Collections.Generic.ICollection<dooropening> dooropenings {
            get {
                return this._dooropenings;
            }
            set {
                this.SetProperty(ref this._dooropenings, value, "dooropenings");
            }
        }

        private System.Collections.Generic.ICollection<dooropening> _dooropenings;

        public virtual System.Collections.Generic.ICollection<presenceauthorization> presenceauthorizations {
            get {
                return this._presenceauthorizations;
            }
            set {
                this.SetProperty(ref this._presenceauthorizations, value, "presenceauthorizations");
            }
        }

        private System.Collections.Generic.ICollection<presenceauthorization> _presenceauthorizations;

        public virtual System.Collections.Generic.ICollection<signal> signals {
            get {
                return this._signals;
            }
            set {
                this.SetProperty(ref this._signals, value, "signals");
            }
        }

        private System.Collections.Generic.ICollection<signal> _signals;

        public virtual System.Collections.Generic.ICollection<relatedperson> relatedpersons {
            get {
                return this._relatedpersons;
            }
            set {
                this.SetProperty(ref this._relatedpersons, value, "relatedpersons");
            }
        }

        private System.Collections.Generic.ICollection<relatedperson> _relatedpersons;

        public virtual System.Collections.Generic.ICollection<relatedperson> masterpersons1 {
            get {
                return this._masterpersons1;
            }
            set {
                this.SetProperty(ref this._masterpersons1, value, "masterpersons1");
            }
        }

        private System.Collections.Generic.ICollection<relatedperson> _masterpersons1;

        public bool KeyEquals(person other)
        {
            return this.personid == other.personid;
        }

        public Expression<Func<person, bool>> GetKeyComparer()
        {
            return (other) => this.personid == other.personid;
        }
    }
}
