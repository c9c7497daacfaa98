/*
 * Extends the person entity with password hashing and checking, role and area resolution,
 * display-name helpers and dictionary-style editing of keyed child rows. The role sets combine the
 * person's own roles, the context's roles marked for everybody and the team's roles, and allareas
 * turns that set into reachable areas. Generic indexer bases map a key to at most one row in a
 * navigation collection, adding, updating or removing that row on assignment. The checkbox, int
 * and standard-activity indexers are cached wrappers over those collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lantavex.Base;
using System.ComponentModel.DataAnnotations;
using System.Security;
using Csbehere.commoncs;
using Lantavex.Entity;

namespace JalnoTro
{
    /// <summary>
    /// User of system - company employee
    /// </summary>
    [MetadataType(typeof(person.personMetadata))]
    public partial class person : BaseModel, IKeyEquatable<person>, IComparableByKey<person>
    {
        #region Class foundation
        /// <summary>
        /// Supplies display names and validation to person through the MetadataType attribute; its
        /// fields only carry attributes and are never read, and the private constructor keeps it
        /// from being created.
        /// </summary>
        internal sealed class personMetadata
        {
            [Display(Name = "Jméno")]
            public string firstname;

            [Display(Name = "Příjmení")]
            public string lastname;

            /// <summary>
            /// Validation treats a person without a team as invalid, which effworktimerounding and
            /// the role lookups lean on.
            /// </summary>
            [Required]
            [Display(ResourceType = typeof(ModelResources), Name = "TeamDisplayName")]
            public team team;

            private personMetadata()
            {
            }
        }
        public override string ToString()
        {
            return $"Person: {firstname} {lastname}, nick: {nick}";
        }

        #endregion

        #region Methods
        /// <summary>
        /// Hashes the stored salt followed by the candidate password and compares the bytes with
        /// passwordhash; SequenceEqual throws ArgumentNullException when passwordhash is null, so
        /// SetPassword must have run first.
        /// </summary>
        public bool PasswordValid(string password)
        {
            byte[] hash = StringUtils.GetSha256HashDataAsBytes(passwordsalt + password);
            return hash.SequenceEqual(passwordhash);
        }
        [Obsolete("use csbheredbcontext.OverlappingVacationsOfPerson directly")]
        public bool VacationsOverlap(CsbehereDbContext ctx)
        {
            return ctx.OverlappingVacationsOfPerson(personid).Any();
        }
        #endregion

        #region Navigation properies
        #region aggregation navig. properties
        /// <summary>
        /// Joins the names with one space only when both are present, e.g. ("A", "") gives "A" and
        /// ("A", "B") gives "A B"; when both are empty the result is lastname, which may be null.
        /// </summary>
        public string firstnamelastname
        {
            get
            {
                if (String.IsNullOrEmpty(firstname))
                    return lastname;
                if (String.IsNullOrEmpty(lastname))
                    return firstname;
                return firstname + " " + lastname;
            }
        }
        public string lastnamefirstname
        {
            get
            {
                // Unlike firstnamelastname this always inserts the space, so a person with only
                // lastname "B" yields "B ".
                return $"{lastname} {firstname}";
            }
        }
        public worktimerounding effworktimerounding
        {
            get
            {
                // The person's own rounding wins; without it the team's is used, so team must be
                // loaded or this throws.
                return worktimerounding ?? team.worktimerounding;
            }
        }
        /// <summary>
        /// Distinct removes roles reached by more than one route, e.g. a role assigned directly
        /// that is also the team's.
        /// </summary>
        public IEnumerable<role> allroles(CsbehereDbContext dbctx)
        {
            IEnumerable<role> roles1 = roles.Concat(dbctx.roles.Where(r => r.everybody));
            if (team != null)
                roles1 = roles1.Concat(team.roles);
            return roles1.Distinct();
        }
        /// <summary>
        /// Like allroles but takes the everybody roles from the context's Local cache, not the
        /// database, and also adds the person group's roles.
        /// </summary>
        public IEnumerable<role> alllocalroles(CsbehereDbContext dbctx)
        {
            IEnumerable<role> roles1 = roles.Concat(dbctx.roles.Local.Where(r => r.everybody));
            if (team != null)
                roles1 = roles1.Concat(team.roles);
            if (persongroup != null)
                roles1 = roles1.Concat(persongroup.roles);
            return roles1.Distinct();
        }
        /// <summary>
        /// Collects areas from two role kinds: Area-level roles through roleareas, and Device-level
        /// roles through the target area of each device; entries with NoAccess are dropped.
        /// </summary>
        public IEnumerable<area> allareas(CsbehereDbContext dbctx)
        {
            var allroles = this.allroles(dbctx);
            var allareasOlder = allroles
                .Where(r => r.accesscontroltype == AccessControlLevel.Area)
                .SelectMany(r => r.roleareas)
                .Where(ra => ra.accesstype != AreaAccessType.NoAccess)
                .Select(ra => ra.area);
            var allareasNew = allroles
                .Where(r => r.accesscontroltype == AccessControlLevel.Device)
                .SelectMany(r => r.roledevices)
                .Where(rd => rd.accesstype != DeviceAccessType.NoAccess)
                .Select(rd => rd.authentdevice.toarea)
                .Where(a => a != null)
                .Cast<area>()
                ;
            return allareasOlder.Concat(allareasNew).Distinct();
        }

        #region indexer ancestors
        /// <summary>
        /// Base for indexers whose value is a reference type: a null assignment means delete the
        /// row.
        /// </summary>
        public abstract class classindexeranc<TDBItem, TIndex, TResult> where TDBItem : class where TResult : class
        {
            ICollection<TDBItem> coll;
            protected abstract Func<TDBItem, bool> Comparer(TIndex index);
            protected abstract TDBItem ConstructDBItem(TIndex index);
            protected abstract void SetValue(TDBItem dbitem, TResult value);
            protected abstract TResult GetValue(TDBItem dbitem);
            protected classindexeranc(ICollection<TDBItem> acoll)
            {
                coll = acoll;
            }
            public TResult this[TIndex index]
            {
                get
                {
                    // SingleOrDefault throws if two rows share the key, so each key must occur at
                    // most once in the collection; a missing key passes null to GetValue, which
                    // subclasses must handle.
                    TDBItem dbitem = coll.SingleOrDefault(Comparer(index));
                    return GetValue(dbitem);
                }
                set
                {
                    TDBItem dbitem = coll.SingleOrDefault(Comparer(index));
                    // Example: x["k"] = v on a missing key builds a row for "k", adds it, then
                    // stores v; x["k"] = null removes the row, and removing a missing key does
                    // nothing.
                    if (value != null)
                    {
                        if (dbitem == null)
                        {
                            dbitem = ConstructDBItem(index);
                            coll.Add(dbitem);
                        }
                        SetValue(dbitem, value);
                    }
                    else if (dbitem != null)
                        coll.Remove(dbitem);
                }
            }
        }
        /// <summary>
        /// Same contract as classindexeranc for value types, with a null Nullable standing for
        /// absence.
        /// </summary>
        public abstract class structindexeranc<TDBItem, TIndex, TResult> where TDBItem : class where TResult : struct
        {
            ICollection<TDBItem> coll;
            protected abstract Func<TDBItem, bool> Comparer(TIndex index);
            protected abstract TDBItem ConstructDBItem(TIndex index);
            protected abstract void SetValue(TDBItem dbitem, TResult value);
            protected abstract TResult? GetValue(TDBItem dbitem);
            protected structindexeranc(ICollection<TDBItem> acoll)
            {
                coll = acoll;
            }
            public TResult? this[TIndex index]
            {
                get
                {
                    TDBItem dbitem = coll.SingleOrDefault(Comparer(index));
                    return GetValue(dbitem);
                }
                set
                {
                    TDBItem dbitem = coll.SingleOrDefault(Comparer(index));
                    // Example: checkboxes["a"] = true adds a personcheckbox named "a" with checked
                    // true; a later checkboxes["a"] = null removes it, after which checkboxes["a"]
                    // reads null.
                    if (value.HasValue)
                    {
                        if (dbitem == null)
                        {
                            dbitem = ConstructDBItem(index);
                            coll.Add(dbitem);
                        }
                        SetValue(dbitem, value.Value);
                    }
                    else if (dbitem != null)
                        coll.Remove(dbitem);
                }
            }
        }
        #endregion

        #region checkboxes
        public class personcheckboxindexer : structindexeranc<personcheckbox, string, Boolean>
        {
            internal personcheckboxindexer(ICollection<personcheckbox> acoll) : base(acoll) { }
            protected override Func<personcheckbox, bool> Comparer(string index)
            {
                return pc => pc.checkboxname == index;

            }
            protected override personcheckbox ConstructDBItem(String index)
            {
                return new personcheckbox { checkboxname = index };
            }
            protected override Boolean? GetValue(personcheckbox dbitem)
            {
                return dbitem?.@checked;
            }
            protected override void SetValue(personcheckbox dbitem, Boolean value)
            {
                dbitem.@checked = value;
            }
        }
        /// <summary>
        /// Built on first access and then reused; it keeps the collection instance it was created
        /// with, so a later reassignment of personcheckboxes is not seen by it.
        /// </summary>
        personcheckboxindexer _personcheckboxindexer;
        public personcheckboxindexer checkboxes
        {
            get
            {
                if (_personcheckboxindexer == null)
                    _personcheckboxindexer = new personcheckboxindexer(personcheckboxes);
                return _personcheckboxindexer;
            }
        }
        #endregion //checkboxes

        #region ints
        public class personintindexer : structindexeranc<personint, string, Int32>
        {
            internal personintindexer(ICollection<personint> acoll) : base(acoll) { }
            protected override Func<personint, bool> Comparer(string index)
            {
                return pi => pi.intname == index;

            }
            protected override personint ConstructDBItem(String index)
            {
                return new personint { intname = index };
            }
            protected override Int32? GetValue(personint dbitem)
            {
                return dbitem?.intvalue;
            }
            protected override void SetValue(personint dbitem, Int32 value)
            {
                dbitem.intvalue = value;
            }
        }
        personintindexer _personintindexer;
        public personintindexer ints
        {
            get
            {
                if (_personintindexer == null)
                    _personintindexer = new personintindexer(personints);
                return _personintindexer;
            }
        }

        #endregion // ints

        #region personkeys
        /// <summary>
        /// Reads the personkeys navigation, so for a loaded entity it depends on that collection
        /// being populated.
        /// </summary>
        public Boolean HasPersonKeys
        {
            get { return personkeys.Any(); }
        }

        #endregion

        public bool caneditownpresence
        {
            // True when any row in person_allroles grants the flag; false when the person has
            // none.
            get { return person_allroles.Any(r => r.caneditownpresence); }
        }
        public string AllRoleNamesCommaText
        {
            // Produces an empty string when person_allroles is empty; each row's role must be
            // loaded.
            get { return string.Join(", ", person_allroles.Select(par => par.role.name)); }
        }

        #region stdactivities
        /// <summary>
        /// Keys the person's standard activities by an Int16 category id, one row per category.
        /// </summary>
        public class personstdactivityindexer : classindexeranc<personstdactivity, Int16, activity>
        {
            internal personstdactivityindexer(ICollection<personstdactivity> acoll) : base(acoll) { }
            protected override Func<personstdactivity, bool> Comparer(Int16 actcatid)
            {
                return pi => pi.actcatid == actcatid;

            }
            protected override personstdactivity ConstructDBItem(Int16 actcatid)
            {
                return new personstdactivity { actcatid = actcatid };
            }
            protected override activity GetValue(personstdactivity dbitem)
            {
                // A missing row reads as null, matching the base getter's null lookup.
                if (dbitem == null)
                    return null;
                else
                    return dbitem.activity;
            }
            protected override void SetValue(personstdactivity dbitem, activity value)
            {
                dbitem.activity = value;
            }
        }
        /// <summary>
        /// Lazily created like the other indexers and bound to the personstdactivities instance
        /// present at that moment.
        /// </summary>
        personstdactivityindexer _personstdactivityindexer;
        public personstdactivityindexer stdactivities
        {
            get
            {
                if (_personstdactivityindexer == null)
                    _personstdactivityindexer = new personstdactivityindexer(personstdactivities);
                return _personstdactivityindexer;
            }
        }
        #endregion stdactivities
        #endregion
        #region setters
        /// <summary>
        /// A new salt on every call, so setting the same password twice stores different hashes;
        /// PasswordValid repeats the same salt-then-password concatenation.
        /// </summary>
        public void SetPassword(string password)
        {
            passwordsalt = StringUtils.GenerateSalt();
            passwordhash = StringUtils.GetSha256HashDataAsBytes(passwordsalt + password);
        }
        public void GenerateLoginToken()
        {
            logintoken = StringUtils.GenerateLoginToken();
            // The token expires five minutes after creation, measured in local time.
            logintokenvalidto = DateTime.Now.AddMinutes(5);
        }
        #endregion
        #region Special filters
        /// <summary>
        /// Expression form of VacationCanBeEditedBy for use in queries; with no logged person every
        /// person matches.
        /// </summary>
        public static Expression<Func<person, Boolean>> VacationCanBeEditedBy_Expression(Int32? loggedPersonId)
        {
            return p => (!loggedPersonId.HasValue) || p.masterpersons1.Any(mp => mp.masterpersonid == loggedPersonId.Value && mp.relationtype == RelationType.VacationEditing);
        }
        public bool VacationCanBeEditedBy(Int32? loggedPersonId)
        {
            // Needs masterpersons1 loaded; a null id returns true, otherwise a relation of type
            // VacationEditing from that master person is required.
            return (!loggedPersonId.HasValue) || this.masterpersons1.Any(mp => mp.masterpersonid == loggedPersonId.Value && mp.relationtype == RelationType.VacationEditing);
        }
        #endregion
        #endregion
    }
}
