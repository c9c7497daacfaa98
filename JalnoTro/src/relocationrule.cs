/*
 * Defines a relocation rule. The rule holds the scope it applies to as three RelocationSourceMode
 * values (teams, areas, activities), each with a matching collection, and the target area and
 * activity as RelocationChangeMode values with ids and navigation references. Each stored value is
 * written through BaseModel's SetProperty under its own property name. Pairs of boolean properties
 * expose each mode for option-style binding, and two description properties turn the target modes
 * and linked entities into display text. Key equality and the key predicate both rest on
 * relocationruleid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class relocationrule : BaseModel, Lantavex.Entity.IKeyEquatable<JalnoTro.relocationrule>, Lantavex.Base.IComparableByKey<JalnoTro.relocationrule>
    {
        /// <summary>
        /// Key field, declared as short, so ids are limited to the range -32768 to 32767.
        /// </summary>
        private short _relocationruleid;
        private string _name;
        /// <summary>
        /// A short like the key; nothing in this class orders or compares rules by it.
        /// </summary>
        private short _priority;
        private JalnoTro.RelocationSourceMode _sourceareamode;
        private JalnoTro.RelocationSourceMode _sourceactivitymode;
        private JalnoTro.RelocationSourceMode _teammode;
        private JalnoTro.RelocationChangeMode _targetareamode;
        /// <summary>
        /// Kept apart from the area reference; nothing in this class keeps targetareaid and area in
        /// step, and the same holds for targetactivityid and activity.
        /// </summary>
        private Nullable<int> _targetareaid;
        private JalnoTro.RelocationChangeMode _targetactivitymode;
        private Nullable<int> _targetactivityid;
        private JalnoTro.activity _activity;
        private JalnoTro.area _area;
        private System.Collections.Generic.ICollection<JalnoTro.activity> _activities;
        private System.Collections.Generic.ICollection<JalnoTro.area> _areas;
        private System.Collections.Generic.ICollection<JalnoTro.team> _teams;
        private System.Collections.Generic.ICollection<JalnoTro.authentication> _authentications;
        #region Methods


        public string targetactivitydescription
        {
            get
            {
                // The text is chosen in two steps. When targetactivitymode is DontChange, the
                // fixed unchanged label is returned whatever activity is linked. Otherwise the
                // linked activity's name is returned, or the fixed empty label when activity is
                // null. It reads the activity reference, not targetactivityid, so an id that is
                // set without a loaded activity still gives the empty label.
                return (targetactivitymode == RelocationChangeMode.DontChange) ? "Nezměnit": (this.activity != null) ? this.activity.name : "Žádná"; 
            }
        }
     
        public string targetareadescription 
        {
            get
            {
                // Makes the same two-step choice as targetactivitydescription, over targetareamode
                // and the area reference. For example, mode Change with area null gives the empty
                // label, while mode DontChange gives the unchanged label even when an area is
                // linked.
                return (targetareamode == RelocationChangeMode.DontChange) ? "Nezměnit" : (this.area != null) ? this.area.name : "Žádná";
            }
        }

        /// <summary>
        /// SourceIsAllTeams and SourceIsSelectedTeams are two views of teammode. Writing true to
        /// either one switches teammode and raises both flag names, so the partner flag is read
        /// again. Writing false does nothing; the mode only moves when the partner flag is set to
        /// true.
        /// </summary>
        public bool SourceIsAllTeams
        {
            get { return teammode == RelocationSourceMode.All; }
            set
            {
                if (value)
                {
                    // Assigns through the teammode property, so the teammode name goes through
                    // SetProperty as well as the two flag names raised next.
                    teammode = RelocationSourceMode.All;
                    RaisePropertyChanged("SourceIsSelectedTeams");
                    RaisePropertyChanged("SourceIsAllTeams");
                }
            }
        }

        public bool SourceIsSelectedTeams
        {
            get { return teammode == RelocationSourceMode.Selected; }
            set
            {
                if (value)
                {
                    teammode = RelocationSourceMode.Selected;
                    RaisePropertyChanged("SourceIsSelectedTeams");
                    RaisePropertyChanged("SourceIsAllTeams");
                }
            }
        }

        /// <summary>
        /// Works like the team flags, with sourceareamode as the stored mode: a true write selects
        /// All and raises both names, and a false write is ignored.
        /// </summary>
        public bool SourceIsAllAreas
        {
            get { return sourceareamode == RelocationSourceMode.All; }
            set
            {
                if (value)
                {
                    sourceareamode = RelocationSourceMode.All;
                    RaisePropertyChanged("SourceIsSelectedAreas");
                    RaisePropertyChanged("SourceIsAllAreas");
                }
            }
        }

        /// <summary>
        /// Partner of SourceIsAllAreas. A true write selects the Selected mode, which makes
        /// SourceIsAllAreas read false.
        /// </summary>
        public bool SourceIsSelectedAreas
        {
            get { return sourceareamode == RelocationSourceMode.Selected; }
            set
            {
                if (value)
                {
                    sourceareamode = RelocationSourceMode.Selected;
                    RaisePropertyChanged("SourceIsSelectedAreas");
                    RaisePropertyChanged("SourceIsAllAreas");
                }
            }
        }

        /// <summary>
        /// Works like the team flags, with sourceactivitymode as the stored mode. Here the two
        /// names are raised in the other order, which has no effect on the stored mode.
        /// </summary>
        public bool SourceIsAllActivities
        {
            get { return sourceactivitymode == RelocationSourceMode.All; }
            set
            {
                if (value)
                {
                    sourceactivitymode = RelocationSourceMode.All;
                    RaisePropertyChanged("SourceIsAllActivities");
                    RaisePropertyChanged("SourceIsSelectedActivities");
                }
            }
        }

        public bool SourceIsSelectedActivities
        {
            get { return sourceactivitymode == RelocationSourceMode.Selected; }
            set
            {
                if (value)
                {
                    sourceactivitymode = RelocationSourceMode.Selected;
                    RaisePropertyChanged("SourceIsAllActivities");
                    RaisePropertyChanged("SourceIsSelectedActivities");
                }
            }
        }


        /// <summary>
        /// TargetIsUnchangedActivity maps to DontChange and TargetIsChangeActivity maps to Change.
        /// A false write to either flag leaves targetactivitymode as it is.
        /// </summary>
        public bool TargetIsUnchangedActivity
        {
            get { return targetactivitymode == RelocationChangeMode.DontChange; }
            set
            {
                if (value)
                {
                    targetactivitymode = RelocationChangeMode.DontChange;
                    RaisePropertyChanged("TargetIsUnchangedActivity");
                    RaisePropertyChanged("TargetIsChangeActivity");
                }
            }
        }

        /// <summary>
        /// A true write selects Change. After that, targetactivitydescription returns the linked
        /// activity's name or the empty label instead of the unchanged label.
        /// </summary>
        public bool TargetIsChangeActivity
        {
            get { return targetactivitymode == RelocationChangeMode.Change; }
            set
            {
                if (value)
                {
                    targetactivitymode = RelocationChangeMode.Change;
                    RaisePropertyChanged("TargetIsUnchangedActivity");
                    RaisePropertyChanged("TargetIsChangeActivity");
                }
            }
        }

        /// <summary>
        /// The area counterpart of the target activity flags, over targetareamode, with the same
        /// true-only writes.
        /// </summary>
        public bool TargetIsUnchangedArea
        {
            get { return targetareamode == RelocationChangeMode.DontChange; }
            set
            {
                if (value)
                {
                    targetareamode = RelocationChangeMode.DontChange;
                    RaisePropertyChanged("TargetIsUnchangedArea");
                    RaisePropertyChanged("TargetIsChangeArea");
                }
            }
        }

        /// <summary>
        /// A true write selects Change for the area. targetareadescription then depends on whether
        /// area is set.
        /// </summary>
        public bool TargetIsChangeArea
        {
            get { return targetareamode == RelocationChangeMode.Change; }
            set
            {
                if (value)
                {
                    targetareamode = RelocationChangeMode.Change;
                    RaisePropertyChanged("TargetIsUnchangedArea");
                    RaisePropertyChanged("TargetIsChangeArea");
                }
            }
        }
        #endregion

        #region Primitive Properties
        /// <summary>
        /// Each of the four collections starts as an empty ObservableCollection, so items can be
        /// added at once without a null check. The single activity and area references stay null
        /// until they are assigned or loaded.
        /// </summary>
        public relocationrule()
        {
            activities = new ObservableCollection<activity>();
            areas = new ObservableCollection<area>();
            teams = new ObservableCollection<team>();
            authentications = new ObservableCollection<authentication>();
        }

        public short relocationruleid
        {
            get { return _relocationruleid; }
            set { SetProperty(ref _relocationruleid, value, "relocationruleid"); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "name"); }
        }

        public short priority
        {
            get { return _priority; }
            set { SetProperty(ref _priority, value, "priority"); }
        }

        public JalnoTro.RelocationSourceMode sourceareamode
        {
            get { return _sourceareamode; }
            set { SetProperty(ref _sourceareamode, value, "sourceareamode"); }
        }

        public JalnoTro.RelocationSourceMode sourceactivitymode
        {
            get { return _sourceactivitymode; }
            set { SetProperty(ref _sourceactivitymode, value, "sourceactivitymode"); }
        }

        public JalnoTro.RelocationSourceMode teammode
        {
            get { return _teammode; }
            set { SetProperty(ref _teammode, value, "teammode"); }
        }

        public JalnoTro.RelocationChangeMode targetareamode
        {
            get { return _targetareamode; }
            set { SetProperty(ref _targetareamode, value, "targetareamode"); }
        }

        public Nullable<int> targetareaid
        {
            get { return _targetareaid; }
            set { SetProperty(ref _targetareaid, value, "targetareaid"); }
        }

        public JalnoTro.RelocationChangeMode targetactivitymode
        {
            get { return _targetactivitymode; }
            set { SetProperty(ref _targetactivitymode, value, "targetactivitymode"); }
        }

        public Nullable<int> targetactivityid
        {
            get { return _targetactivityid; }
            set { SetProperty(ref _targetactivityid, value, "targetactivityid"); }
        }
        #endregion

        #region Navigation Properties

        public virtual JalnoTro.activity activity
        {
            get { return _activity; }
            set { SetProperty(ref _activity, value, "activity"); }
        }

        public virtual JalnoTro.area area
        {
            get { return _area; }
            set { SetProperty(ref _area, value, "area"); }
        }

        /// <summary>
        /// The setter accepts any ICollection, null included, and replaces the one built in the
        /// constructor. The same applies to areas, teams and authentications.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<JalnoTro.activity> activities
        {
            get { return _activities; }
            set { SetProperty(ref _activities, value, "activities"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.area> areas
        {
            get { return _areas; }
            set { SetProperty(ref _areas, value, "areas"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.team> teams
        {
            get { return _teams; }
            set { SetProperty(ref _teams, value, "teams"); }
        }

        public virtual System.Collections.Generic.ICollection<JalnoTro.authentication> authentications
        {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value, "authentications"); }
        }
        #endregion


        #region IEquatable implementation

        /// <summary>
        /// Compares relocationruleid only, so two instances with the same id count as equal
        /// whatever their other fields hold. The id is read from other directly, so other must not
        /// be null.
        /// </summary>
        public bool KeyEquals(JalnoTro.relocationrule other)
        {
            return (this.relocationruleid == other.relocationruleid);
        }

        public Expression<Func<JalnoTro.relocationrule, bool>> GetKeyComparer()
        {
            // Returns the same key test as an expression tree, which can be used where an
            // Expression<Func<relocationrule,bool>> is expected, such as Queryable.Where. The
            // lambda captures this instance, not a copy of its id.
            return other => (this.relocationruleid == other.relocationruleid);
        }

        #endregion

    }
}
