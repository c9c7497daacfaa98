/*
 * Drives one edit of a presence, either an existing one passed in or a new one for a given person
 * and start time. Each constructor sets the person, the starting values and the editing right, and
 * loads the areas, the person's activities and the duties active now. The dialog then sets the
 * public properties. CanConfirm resolves each boundary through BoundaryTime, applies its rules in
 * a fixed order and records the first failure. Save resolves the boundaries the same way and calls
 * setpresence when there is no original presence, or editpresence when there is one.
 */
using JalnoTro;
using MilaLio.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MilaLio.Modules
{
    /// <summary>
    /// What the presence edit dialogs share: the choices (areas, activities, duties), the edited
    /// values, the right to edit, their check and saving through editpresence/setpresence.
    /// </summary>
    public abstract class EditPresenceDialogAbs
    {
        protected IEnumerable<area> _areas;
        protected IEnumerable<activity> _activities;
        protected IEnumerable<personduty> _personduties;
        protected int? _loggedpersonid;
        protected int _personid;

        /// <summary>
        /// Null in the new-presence dialog. CanConfirm and Save branch on this to tell a new
        /// presence from an edit.
        /// </summary>
        private readonly PersonPresence _original;

        public area Area { get; set; }
        public activity Activity { get; set; }
        public personduty PersonDuty { get; set; }
        /// <summary>
        /// Chooses where the start time comes from: the original authentication, the moment of the
        /// check or save, or OtherBeginning.
        /// </summary>
        public ValueType PresenceBegining { get; set; }
        public ValueType PresenceEnd { get; set; }
        /// <summary>
        /// Read only when the matching boundary uses ValueType.Other.
        /// </summary>
        public DateTime OtherBeginning { get; set; }
        public DateTime OtherEnd { get; set; }
        public string Note { get; set; }
        /// <summary>False for the short dialog that only fills the missing end or beginning.</summary>
        public bool IsNotCompact { get; }
        /// <summary>The span the edited times must lie in.</summary>
        public Interval TimeAvailable { get; }
        public bool CanEdit { get; }
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// Edits an existing presence; <paramref name="fillEnd"/> opens the short form that closes
        /// an open presence now.
        /// </summary>
        protected EditPresenceDialogAbs(int? loggedPersonId, PersonPresence personPresence, bool fillEnd)
        {
            // personPresence.Presence must be set, because its personid and duty id are read
            // below.
            _original = personPresence;
            _loggedpersonid = loggedPersonId;
            _personid = personPresence.Presence.personid;
            Area = personPresence.Area;
            Activity = personPresence.Activity;
            Note = personPresence.Note;
            OtherBeginning = personPresence.Interval.From;
            // An open presence has no end yet, so the entered end starts at the moment the dialog
            // opens.
            OtherEnd = personPresence.IsOpen ? DateTime.Now : personPresence.Interval.To;
            PresenceBegining = ValueType.Original;
            // In the short form the end resolves to the current time, which closes the presence at
            // save time.
            PresenceEnd = fillEnd ? ValueType.Current : ValueType.Original;
            IsNotCompact = !fillEnd;
            // The span runs from midnight of the start day to the moment of construction. It does
            // not move forward while the dialog stays open.
            TimeAvailable = new Interval(personPresence.Interval.From.Date, DateTime.Now);
            // This call must come after _personid is set, because the activities and duties are
            // filtered by that person.
            LoadChoices(personPresence.Presence.persondutyid);
            CanEdit = personPresence.CanByEditedBy(loggedPersonId);
        }

        /// <summary>
        /// A new presence of <paramref name="personId"/> beginning at <paramref name="beginning"/>;
        /// <paramref name="fillBegining"/> opens the short form.
        /// </summary>
        protected EditPresenceDialogAbs(int loggedpersonid, int personId, DateTime beginning, bool fillBegining)
        {
            _loggedpersonid = loggedpersonid;
            _personid = personId;
            OtherBeginning = beginning;
            OtherEnd = DateTime.Now;
            // The start is the given time. The end stays Original, which resolves to null when
            // there is no original presence, so the presence is saved open unless the user changes
            // PresenceEnd.
            PresenceBegining = ValueType.Other;
            PresenceEnd = ValueType.Original;
            IsNotCompact = !fillBegining;
            TimeAvailable = new Interval(beginning.Date, DateTime.Now);
            LoadChoices(null);
            using (var dbc = new CsbehereDbContext())
            {
                // For their own presence a person needs a role that allows editing it. For someone
                // else's presence the database function decides.
                CanEdit = loggedpersonid == personId
                    ? dbc.person_allroles.Any(r => r.personid == personId && r.caneditownpresence)
                    : dbc.CanPersonChangePassPresenceOfOtherPerson(loggedpersonid, personId);
            }
        }

        private void LoadChoices(int? persondutyid)
        {
            using (var dbc = new CsbehereDbContext())
            {
                // Taken once, so every duty bound is compared with the same instant.
                var now = DateTime.Now;
                _areas = dbc.areas.OrderBy(a => a.name).ToList();
                _activities = dbc.person_allactivities.Where(pa => pa.personid == _personid).Select(pa => pa.activity).OrderBy(a => a.name).ToList();
                // Keeps only duties active now: begun by now, and either without an end or ending
                // after now.
                _personduties = dbc.personduties.Where(d => d.personid == _personid && d.fromdate <= now && (d.todate == null || d.todate > now)).ToList();
                // Preselects the presence's own duty if it is still active, otherwise the first
                // active duty. If no duty is active this stays null, and CanConfirm then rejects
                // the edit.
                PersonDuty = _personduties.FirstOrDefault(d => d.persondutyid == persondutyid) ?? _personduties.FirstOrDefault();
            }
        }

        /// <summary>
        /// Checks the edited values; the first failed rule goes to <see cref="ErrorMessage"/>.
        /// </summary>
        public bool CanConfirm
        {
            get
            {
                // Without an original presence, Original resolves to null and the "missing start"
                // rule fails.
                DateTime? from = BoundaryTime(PresenceBegining, OtherBeginning, _original?.Interval.From);
                // An open original has no end to keep, so an Original end resolves to null and the
                // presence stays open.
                DateTime? to = BoundaryTime(PresenceEnd, OtherEnd, _original == null || _original.IsOpen ? (DateTime?)null : _original.Interval.To);
                // The rules run in order and only the first failure is kept. For example, a start
                // of 8:00 and an end of 7:30 yields the end-before-start message, and an end equal
                // to the start fails the same rule.
                if (Activity == null && Area == null)
                    ErrorMessage = "Vyberte aktivitu nebo oblast.";
                else if (PersonDuty == null)
                    ErrorMessage = "Pole Úvazek je povinné.";
                else if (from == null)
                    ErrorMessage = "Chybí čas zahájení.";
                else if (from > DateTime.Now || (to.HasValue && to > DateTime.Now))
                    ErrorMessage = "Prezence nesmí končit v budoucnosti.";
                else if (to.HasValue && to <= from)
                    ErrorMessage = "Prezence má čas ukončení před časem zahájení.";
                else
                    ErrorMessage = null;
                return ErrorMessage == null;
            }
        }

        /// <summary>
        /// Current reads the clock on every call, so CanConfirm and Save can resolve it to slightly
        /// different instants.
        /// </summary>
        private static DateTime? BoundaryTime(ValueType type, DateTime other, DateTime? original)
        {
            switch (type)
            {
                case ValueType.Current: return DateTime.Now;
                case ValueType.Other: return other;
                default: return original;
            }
        }

        /// <summary>
        /// Writes the presence; a change the database refuses because it touches an authorized
        /// presence raises <see cref="PresenceAlreadyAuthorizedException"/>.
        /// </summary>
        public void Save()
        {
            // Only exceptions that the helper recognises as touching an authorized presence are
            // wrapped. All others pass through unchanged.
            try
            {
                using (var dbc = new CsbehereDbContext())
                {
                    if (_original == null)
                    {
                        // Passing null as the original makes an Original boundary send null, which
                        // is an open end for a new presence.
                        dbc.setpresence(_loggedpersonid, _personid, PersonDuty?.persondutyid, Area?.areaid, Activity?.activityid,
                            BoundaryTime(PresenceBegining, OtherBeginning, null), BoundaryTime(PresenceEnd, OtherEnd, null),
                            (short)WorkTimeChangeType.CreatePresence, Note);
                    }
                    else
                    {
                        var p = _original.Presence;
                        // For each boundary this passes the authentication id, a flag for the
                        // current time, and a time only when Other is chosen. Original sends
                        // neither a flag nor a time. The inner authentication ids are joined with
                        // commas, so ids 5 and 7 become "5,7" and none gives an empty string.
                        dbc.editpresence(_loggedpersonid, _personid, PersonDuty?.persondutyid, Area?.areaid, Activity?.activityid,
                            p.startauthentication?.authenticationid, PresenceBegining == ValueType.Current,
                            PresenceBegining == ValueType.Other ? OtherBeginning : (DateTime?)null,
                            p.endauthentication?.authenticationid, PresenceEnd == ValueType.Current,
                            PresenceEnd == ValueType.Other ? OtherEnd : (DateTime?)null,
                            (short)WorkTimeChangeType.EditPresence, null, string.Join(",", p.innerauthenticationids ?? new int[0]), Note);
                    }
                }
            }
            catch (Exception ex) when (PresenceAlreadyAuthorizedException.IsExceptionAlreadyAuthorizedException(ex))
            {
                // The database message and the original exception are both kept.
                throw new PresenceAlreadyAuthorizedException(ex.Message, ex);
            }
        }
    }
}
