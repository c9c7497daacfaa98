/*
 * Models an absence record as an entity: a date span with decimal start and end times, the duty
 * and activity it belongs to, who created and last changed it, and an optional presence
 * authorization. BuildText writes a short Czech description of the span for mails into a caller's
 * StringBuilder, reading datefrom, dateto, timefrom, timeto and the activity navigation, so these
 * must be set and activity loaded before it runs. authorizationmissing looks at presauthid only,
 * and KeyEquals and GetKeyComparer compare vacationid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Lantavex.Base;
using Lantavex.Entity;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class vacation : BaseModel, IKeyEquatable<vacation>, IComparableByKey<vacation>
    {
        private int _vacationid;
        private DateTime _datefrom;
        private DateTime _dateto;
        private decimal _timefrom;
        private decimal _timeto;
        private int _persondutyid;
        private decimal? _hours;
        private int _activityid;
        private int? _createdby;
        private DateTime _createdat;
        private int? _lastchangedby;
        private DateTime? _lastchangedatat;
        private string _note;
        private string _externalid;
        private int? _presauthid;
        private activity _activity;
        private personduty _personduty;
        private person _createdbyperson;
        private person _lastchangedbyperson;
        private presenceauthorization _presauth;
        private ICollection<personmaillog_blockpresence> _personmaillog_blockpresence;
        private vacationnotification _vacationnotification;

        #region im
        /// <summary>
        /// True exactly when presauthid is null. The presauth navigation is not looked at, so a
        /// loaded navigation with a null id still counts as missing.
        /// </summary>
        public bool authorizationmissing()
        {
            // Vrati, zda je evidovano, ze chybi autorizace k teto nepritomnosti
            return !presauthid.HasValue;
        }

        /// <summary>
        /// Provede dodatecne formatovani textu vacation pro ucely mailu
        ///  prida slovy zde (pokud je to mozne) odvozenymi od data datefrom a dateto napr. 'dnes' nebo 'zitra' nebo 'tyden'
        /// </summary>
        public void BuildText( StringBuilder message,CultureInfo culture)
        {

            // A span that starts on a Monday and ends four days later, Monday to Friday, gets the
            // week word in front of the date.
            if (datefrom.DayOfWeek == DayOfWeek.Monday)
            {
                if (datefrom.AddDays(4).Date == dateto.Date)
                {
                    message.Append("týden ");
                }
            }

            // The start date gets the today or tomorrow word only when it matches that day. Dates
            // are printed in the culture's short date pattern ("d").
            if (datefrom.Date == DateTime.Today.Date)
            {
                message.Append("dnes " + datefrom.Date.ToString("d", culture));
            }
            else if (datefrom.Date == DateTime.Today.AddDays(1).Date)
            {
                message.Append("zítra " + datefrom.Date.ToString("d", culture));
            }
            else
            {
                message.Append(datefrom.Date.ToString("d", culture));
            }

            // Half-day wording applies only to single-day records. A timefrom other than 0 gives
            // afternoon; otherwise a timeto other than 1 gives morning. With timefrom 0.5 and
            // timeto 1 the text ends in afternoon, with 0 and 0.5 in morning, and with 0 and 1
            // nothing is added.
            if (datefrom == dateto)
            {
                if (timefrom != 0.0m)
                {
                    message.Append(" půlden odpoledne");
                }
                else if (timeto != 1.0m)
                {
                    message.Append(" půlden dopoledne");
                }
            }

            // For a span, an end on the next day is joined with "a" and a later end with "až". The
            // end date only ever gets the tomorrow word, never the today word.
            if (datefrom != dateto)
            {
                if (datefrom.AddDays(1).Date == dateto.Date)
                {
                    message.Append(" a");
                }
                else
                {
                    message.Append(" až");
                }

                if (dateto.Date == DateTime.Today.AddDays(1).Date)
                {
                    message.Append(" zítra " + dateto.Date.ToString("d", culture));
                }
                else
                {
                    message.Append(" " + dateto.Date.ToString("d", culture));
                }
            }

            // The activity navigation must be loaded, since its name is read here. A record from
            // today to tomorrow gives "dnes D1 a zítra D2 (name)", and a Monday-to-Friday record
            // away from those two days gives "týden D1 až D2 (name)". D1 and D2 are the short
            // dates, and name is the activity name in lower case.
            message.Append(" (" + activity.name.ToLowerInvariant() + ")");
        }
        #endregion

        /// <summary>
        /// Only personmaillog_blockpresence is a collection, and it starts empty; the single-valued
        /// navigations start null.
        /// </summary>
        public vacation()
        {
            this.personmaillog_blockpresence = new ObservableCollection<personmaillog_blockpresence>();
        }

        public int vacationid
        {
            get { return _vacationid; }
            set { SetProperty(ref _vacationid, value, "vacationid"); }
        }

        public DateTime datefrom
        {
            get { return _datefrom; }
            set { SetProperty(ref _datefrom, value, "datefrom"); }
        }

        public DateTime dateto
        {
            get { return _dateto; }
            set { SetProperty(ref _dateto, value, "dateto"); }
        }

        /// <summary>
        /// BuildText compares timefrom and timeto against 0.0 and 1.0 as the full-day bounds.
        /// </summary>
        public decimal timefrom
        {
            get { return _timefrom; }
            set { SetProperty(ref _timefrom, value, "timefrom"); }
        }

        public decimal timeto
        {
            get { return _timeto; }
            set { SetProperty(ref _timeto, value, "timeto"); }
        }

        public int persondutyid
        {
            get { return _persondutyid; }
            set { SetProperty(ref _persondutyid, value, "persondutyid"); }
        }

        /// <summary>
        /// Nullable and not read by BuildText, which works from the dates and times alone.
        /// </summary>
        public decimal? hours
        {
            get { return _hours; }
            set { SetProperty(ref _hours, value, "hours"); }
        }

        public int activityid
        {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value, "activityid"); }
        }

        public int? createdby
        {
            get { return _createdby; }
            set { SetProperty(ref _createdby, value, "createdby"); }
        }

        public DateTime createdat
        {
            get { return _createdat; }
            set { SetProperty(ref _createdat, value, "createdat"); }
        }

        public int? lastchangedby
        {
            get { return _lastchangedby; }
            set { SetProperty(ref _lastchangedby, value, "lastchangedby"); }
        }

        public DateTime? lastchangedatat
        {
            get { return _lastchangedatat; }
            set { SetProperty(ref _lastchangedatat, value, "lastchangedatat"); }
        }

        public string note
        {
            get { return _note; }
            set { SetProperty(ref _note, value, "note"); }
        }

        public string externalid
        {
            get { return _externalid; }
            set { SetProperty(ref _externalid, value, "externalid"); }
        }

        /// <summary>
        /// A null here is what authorizationmissing reports as a missing authorization.
        /// </summary>
        public int? presauthid
        {
            get { return _presauthid; }
            set { SetProperty(ref _presauthid, value, "presauthid"); }
        }

        public virtual activity activity
        {
            get { return _activity; }
            set { SetProperty(ref _activity, value, "activity"); }
        }

        public virtual personduty personduty
        {
            get { return _personduty; }
            set { SetProperty(ref _personduty, value, "personduty"); }
        }

        public virtual person createdbyperson
        {
            get { return _createdbyperson; }
            set { SetProperty(ref _createdbyperson, value, "createdbyperson"); }
        }

        public virtual person lastchangedbyperson
        {
            get { return _lastchangedbyperson; }
            set { SetProperty(ref _lastchangedbyperson, value, "lastchangedbyperson"); }
        }

        public virtual presenceauthorization presauth
        {
            get { return _presauth; }
            set { SetProperty(ref _presauth, value, "presauth"); }
        }

        public virtual ICollection<personmaillog_blockpresence> personmaillog_blockpresence
        {
            get { return _personmaillog_blockpresence; }
            set { SetProperty(ref _personmaillog_blockpresence, value, "personmaillog_blockpresence"); }
        }

        public virtual vacationnotification vacationnotification
        {
            get { return _vacationnotification; }
            set { SetProperty(ref _vacationnotification, value, "vacationnotification"); }
        }

        #region IKeyEquitable_Generated
        /// <summary>
        /// Porovnani dvou tabulkovych objektu cyp na rovnost primarnich klicu 
        /// </summary>
        /// <param name="other">cyp s kterym chci provest porovnani</param>
        public bool KeyEquals(vacation other)
        {
            // Only vacationid decides; other must not be null.
            return this.vacationid == other.vacationid;
        }

        public Expression<Func<vacation, bool>> GetKeyComparer()
        {
            // The expression captures this record and reads its vacationid when evaluated, for use
            // in a query's Where clause.
            return other => this.vacationid == other.vacationid;
        }
        #endregion
    }
}
