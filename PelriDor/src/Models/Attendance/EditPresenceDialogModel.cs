/*
 * Prepares the data for a dialog that edits or creates one presence: dropdown options, date
 * strings in the value format an HTML datetime-local input expects, and a method that applies
 * posted values. Inherited state from EditPresenceDialogAbs feeds the properties: the area,
 * activity and duty lists, the selected Area, Activity and PersonDuty, and the begin and end
 * values. One constructor wraps an existing presence together with its Base64 identifier, and the
 * other starts from a person and a start time. SetNewValues then copies in only the values that
 * the form actually supplied.
 */
using JalnoTro;
using MilaLio.Data;
using MilaLio.Modules;
using PelriDor.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace PelriDor.Models.Attendance
{
    public class EditPresenceDialogModel : EditPresenceDialogAbs
    {
        /// <summary>
        /// Each select list marks the entry whose id equals the current one; when the current value
        /// is null, nothing is selected.
        /// </summary>
        public List<SelectListItem> AvailableAreasSelect
        {
            get
            {
                return _areas.ToList()
                    .ConvertAll(a =>
                    {
                        return new SelectListItem()
                        {
                            Text = a.name,
                            Value = a.areaid.ToString(),
                            Selected = Area?.areaid == a.areaid
                        };
                    });
            }
        }
    
        //formatting to html markup
        public List<SelectListItem> AvialableActivitiesSelect
        {
            get
            {
                return _activities.ToList()
                    .ConvertAll(a =>
                    {
                        return new SelectListItem()
                        {
                            Text = a.name,
                            Value = a.activityid.ToString(),
                            Selected = Activity?.activityid == a.activityid

                        };
                    });
            }
        }

        public List<SelectListItem> PersonDutiesSelect
        {
            get
            {
                return _personduties.ToList()
                    .ConvertAll(a =>
                    {
                        return new SelectListItem()
                        {
                            Text = a.name,
                            Value = a.persondutyid.ToString(),
                            Selected = PersonDuty?.persondutyid == a.persondutyid
                        };
                    });
            }
        }
        public string OtherEndForm
        {
            get
            {
                // Minute precision with a literal T, the value format of an HTML datetime-local
                // input.
                return OtherEnd.ToString("yyyy-MM-ddTHH:mm");
            }
        }
        public string OtherBeginningForm
        {
            get
            {
                return OtherBeginning.ToString("yyyy-MM-ddTHH:mm");
            }
        }
        public string OtherBeginningMax
        {
            get
            {
                // Current local time in the same input format, read afresh on each access.
                return DateTime.Now.ToString("yyyy-MM-ddTHH:mm");
            }
        }
        public string TimeAvailableFromString
        {
            get
            {
                // Display format for the available time range, day first and with seconds, unlike
                // the input formats above.
                return TimeAvailable.From.ToString("dd. MM. yyyy HH:mm:ss");
            }
        }
        public string TimeAvailableToString
        {
            get
            {
                return TimeAvailable.To.ToString("dd. MM. yyyy HH:mm:ss");
            }
        }

        public string Base64Identifier { get; }

        public int PresenceUserID { get; set; }

        public string InitTime { get; }

        /// <summary>
        /// A null argument leaves the existing value unchanged, so only the values supplied
        /// overwrite.
        /// </summary>
        public void SetNewValues(int loggedpersonid, int personid, int? persondutyid, int? areaid, int? activityid, MilaLio.Modules.ValueType? presenceBegining, DateTime? from, MilaLio.Modules.ValueType? presenceEnd, DateTime? to, string note)
        {
            _loggedpersonid = loggedpersonid;
            _personid = personid;
            if (persondutyid != null)
            {
                // Changes the id on the existing PersonDuty object in place.
                PersonDuty.persondutyid = persondutyid.Value;
            }
            if (areaid != null)
            {
                // Area is created empty when absent so that its id can be set; the new object
                // carries only the id.
                if (Area == null)
                {
                    Area = new JalnoTro.area();
                }
                Area.areaid = areaid.Value;

            }
            if (activityid != null)
            {
                if (Activity == null)
                {
                    Activity = new JalnoTro.activity();
                }
                Activity.activityid = activityid.Value;
            }
            if (presenceBegining != null)
            {
                PresenceBegining = presenceBegining.Value;
            }
            if (from != null)
            {
                OtherBeginning = from.Value;
            }
            if (presenceEnd != null)
            {
                PresenceEnd = presenceEnd.Value;
            }
            if (to != null)
            {
                OtherEnd = to.Value;
            }
            // Note is taken only outside compact mode; in compact mode the previous note is kept
            // even when a note is passed.
            if (IsNotCompact)
            {
                Note = note;
            }
        }

        /// <summary>
        /// Wraps an existing presence; the identifier is stored for the view, and
        /// PresenceIdentifier.AssignPresence is what turns such a token back into the presence.
        /// </summary>
        public EditPresenceDialogModel(string base64identifier, int? loggedPersonId, PersonPresence personPresence, bool fillEnd) : base(loggedPersonId, personPresence, fillEnd)
        {
            Base64Identifier = base64identifier;
        }

        /// <summary>
        /// The start time is the earlier of now and the parsed initTime, and it falls back to now
        /// when initTime does not parse; e.g. an initTime an hour ahead becomes now, while one an
        /// hour ago is kept. The raw string is still kept in InitTime.
        /// </summary>
        public EditPresenceDialogModel(int loggedpersonId, int personId, string initTime, bool fillBegining) : base(loggedpersonId, personId, Lantavex.Base.GenericMinMax.Min(DateTime.Now, initTime.ToDateTime() ?? DateTime.Now), fillBegining)
        {
            InitTime = initTime;
        }
    }
}
