/*
 * Team entity that holds a team's columns, its links to schedules and work-time rounding, and its
 * collections, and can copy itself into another context. Duplicate builds a new team and resolves
 * the rounding, both schedules and each role by key in the target context. It then adds the copy
 * to that context's teams set and returns it. The constructor gives every collection an empty
 * ObservableCollection, which Duplicate relies on when it adds roles. KeyEquals and GetKeyComparer
 * decide identity by teamid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Lantavex.Entity;
using Lantavex.Base;


namespace JalnoTro
{
    /// <summary>
    /// MetadataType makes data-annotation readers take this class's attributes from
    /// namedMetadataBase instead of from declarations here.
    /// </summary>
    [MetadataType(typeof(namedMetadataBase))]
    public class team : BaseModel, IDuplicatable<CsbehereDbContext, team>,  IKeyEquatable<team>, IComparableByKey<team>
    {
        /// <summary>
        /// Backing fields; the shown code assigns each of them only inside its property setter
        /// through SetProperty.
        /// </summary>
        private int _teamid;
        private string _name;
        private int _worktimeroundingid;
        private TeamShiftModel _teamshiftmodelid;
        private int? _weekscheduleid;
        private int? _advancedscheduleid;
        private bool _requiresgroup;
        private string _externalid;
        private bool _showindashboard;
        private advancedschedule _advancedschedule;
        private ICollection<role> _roles;
        private ICollection<activity> _activities;
        private worktimerounding _worktimerounding;
        private weekschedule _weekschedule;
        private ICollection<person> _persons;
        private ICollection<person_allroles> _person_allroles;
        private ICollection<globalteam> _globalteams;
        private ICollection<teamalias> _teamaliases;
        private ICollection<personsettingsteam> _personsettingsteams;
        private ICollection<relocationrule> _relocationrules;

        /// <summary>
        /// Builds an unsaved copy in targetctx and returns it; the loop below reads roles from this
        /// instance, so that collection must hold the roles to be linked.
        /// </summary>
        public team Duplicate(CsbehereDbContext targetctx)
        {
            // The copy gets related rows as objects found in targetctx by this team's ids, not the
            // id values; teamid, externalid and all collections but roles keep their defaults.
            // Example: name "Sales" becomes "Kopie - Sales".
            var newteam = new team
            {
                name = "Kopie - " + name,
                worktimerounding = targetctx.worktimeroundings.Find(worktimeroundingid),
                teamshiftmodelid = teamshiftmodelid,
                requiresgroup = requiresgroup,
                weekschedule = targetctx.weekschedules.Find(weekscheduleid),
                advancedschedule = targetctx.advancedschedules.Find(advancedscheduleid),
                showindashboard = showindashboard,
            };
            // Find returns null for a roleid that targetctx does not hold, and that null is added
            // as is.
            foreach (var role in roles)
            {
                // nemel by to udelat dalsi kopii ale propojeni na puvodni objekt
                newteam.roles.Add(targetctx.roles.Find(role.roleid));
            }

            // Adding to targetctx.teams is the step that ties the copy to the target context;
            // nothing here saves it, so the caller decides when changes are written.
            targetctx.teams.Add(newteam);
            return newteam;
        }

        /// <summary>
        /// Collections start empty instead of null so callers can call Add right away, e.g.
        /// newteam.roles.Add just after the object initializer in Duplicate.
        /// </summary>
        public team()
        {
            roles = new ObservableCollection<role>();
            activities = new ObservableCollection<activity>();
            persons = new ObservableCollection<person>();
            this.person_allroles = new ObservableCollection<person_allroles>();
            globalteams = new ObservableCollection<globalteam>();
            teamaliases = new ObservableCollection<teamalias>();
            personsettingsteams = new ObservableCollection<personsettingsteam>();
            relocationrules = new ObservableCollection<relocationrule>();
        }

        /// <summary>
        /// Primary key; KeyEquals and GetKeyComparer compare only this value. Each setter passes
        /// its property name as a string to SetProperty, so renaming a property means changing that
        /// string too.
        /// </summary>
        public int teamid
        {
            get { return _teamid; }
            set { SetProperty(ref _teamid, value, "teamid"); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "name"); }
        }

        public int worktimeroundingid
        {
            get { return _worktimeroundingid; }
            set { SetProperty(ref _worktimeroundingid, value, "worktimeroundingid"); }
        }

        /// <summary>
        /// Holds a TeamShiftModel value rather than an integer key; Duplicate copies it as is.
        /// </summary>
        public TeamShiftModel teamshiftmodelid
        {
            get { return _teamshiftmodelid; }
            set { SetProperty(ref _teamshiftmodelid, value, "teamshiftmodelid"); }
        }

        /// <summary>
        /// Null means no week schedule; Duplicate passes this id to Find on
        /// targetctx.weekschedules.
        /// </summary>
        public int? weekscheduleid
        {
            get { return _weekscheduleid; }
            set { SetProperty(ref _weekscheduleid, value, "weekscheduleid"); }
        }

        public int? advancedscheduleid
        {
            get { return _advancedscheduleid; }
            set { SetProperty(ref _advancedscheduleid, value, "advancedscheduleid"); }
        }

        public bool requiresgroup
        {
            get { return _requiresgroup; }
            set { SetProperty(ref _requiresgroup, value, "requiresgroup"); }
        }

        /// <summary>
        /// Not copied by Duplicate, so a copy starts with a null externalid.
        /// </summary>
        public string externalid
        {
            get { return _externalid; }
            set { SetProperty(ref _externalid, value, "externalid"); }
        }

        public bool showindashboard
        {
            get { return _showindashboard; }
            set { SetProperty(ref _showindashboard, value, "showindashboard"); }
        }

        public virtual advancedschedule advancedschedule
        {
            get { return _advancedschedule; }
            set { SetProperty(ref _advancedschedule, value, "advancedschedule"); }
        }

        public virtual ICollection<role> roles
        {
            get { return _roles; }
            set { SetProperty(ref _roles, value, "roles"); }
        }

        public virtual ICollection<activity> activities
        {
            get { return _activities; }
            set { SetProperty(ref _activities, value, "activities"); }
        }

        public virtual worktimerounding worktimerounding
        {
            get { return _worktimerounding; }
            set { SetProperty(ref _worktimerounding, value, "worktimerounding"); }
        }

        public virtual weekschedule weekschedule
        {
            get { return _weekschedule; }
            set { SetProperty(ref _weekschedule, value, "weekschedule"); }
        }

        public virtual ICollection<person> persons
        {
            get { return _persons; }
            set { SetProperty(ref _persons, value, "persons"); }
        }

        public virtual ICollection<person_allroles> person_allroles
        {
            get { return _person_allroles; }
            set { SetProperty(ref _person_allroles, value, "person_allroles"); }
        }

        public virtual ICollection<globalteam> globalteams
        {
            get { return _globalteams; }
            set { SetProperty(ref _globalteams, value, "globalteams"); }
        }

        public virtual ICollection<teamalias> teamaliases
        {
            get { return _teamaliases; }
            set { SetProperty(ref _teamaliases, value, "teamaliases"); }
        }

        public virtual ICollection<personsettingsteam> personsettingsteams
        {
            get { return _personsettingsteams; }
            set { SetProperty(ref _personsettingsteams, value, "personsettingsteams"); }
        }

        public virtual ICollection<relocationrule> relocationrules
        {
            get { return _relocationrules; }
            set { SetProperty(ref _relocationrules, value, "relocationrules"); }
        }

        #region IKeyEquitable_Generated
        /// <summary>
        /// Porovnani dvou tabulkovych objektu cyp na rovnost primarnich klicu 
        /// </summary>
        /// <param name="other">cyp s kterym chci provest porovnani</param>
        public bool KeyEquals(team other)
        {
            // Two teams not yet given keys both have teamid 0 and so count as equal; a null other
            // throws when its teamid is read.
            return this.teamid == other.teamid;
        }

        public Expression<Func<team, bool>> GetKeyComparer()
        {
            // The lambda captures this instance, so its teamid is read whenever the expression is
            // run or translated, not when it is built.
            return other => this.teamid == other.teamid;
        }
        #endregion
    }
}
