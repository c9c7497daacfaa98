/*
 * Defines a shift. A shift holds a weekday, a start window minfromtime..maxfromtime, an end window
 * mintotime..maxtotime, a standard start, stored hours and a weekschedule link. fromtime and
 * totime give one time when their window has collapsed to a single point and null otherwise, and
 * writing them collapses the window. maxtime works out the longest span by adding a day for each
 * midnight crossing, and isok checks that the standard start lies inside a start window that may
 * wrap past midnight. Key equality uses shiftid alone.
 */
using System;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class shift : BaseModel, Lantavex.Entity.IKeyEquatable<JalnoTro.shift>, Lantavex.Base.IComparableByKey<JalnoTro.shift>
    {
        private int _shiftid;
        private JalnoTro.EnumDay _weekday;
        private System.TimeSpan _minfromtime;
        private System.TimeSpan _maxfromtime;
        private System.TimeSpan _mintotime;
        private System.TimeSpan _maxtotime;
        private decimal _hours;
        private int _weekscheduleid;
        private System.TimeSpan _standardfromtime;
        private JalnoTro.weekschedule _weekschedule;
        #region Primitive Properties

        public Nullable<System.TimeSpan> fromtime
        {
            get
            {

                // For example, min 08:00 and max 08:00 give 08:00, while min 07:00 and max 09:00
                // give null, which is the floating-start case.
                return (minfromtime == maxfromtime)? minfromtime: (Nullable<System.TimeSpan>)null;
            }
            set
            {
                // A null write is ignored, so this setter cannot reopen a window. A non-null write
                // sets min, max and standardfromtime to the same value, so isok holds afterwards;
                // the write is skipped only when all three already equal that value.
                if (value != null)
                    if (minfromtime != value || maxfromtime != value || standardfromtime != value)
                    {
                        minfromtime = (System.TimeSpan)value;
                        maxfromtime = (System.TimeSpan)value;
                        standardfromtime = (System.TimeSpan)value;
                        RaisePropertyChanged("fromtime");
                    }
            }
        }

        /// <summary>
        /// Pokud je mint = maxt vrati mint 
        /// </summary>
        public Nullable<System.TimeSpan> totime
        {
            get
            {
                return (mintotime==maxtotime)? mintotime : (Nullable<System.TimeSpan>)null;

            }
            set
            {
                // Unlike fromtime, this writes only the end window and leaves standardfromtime
                // unchanged. A null write is ignored.
                if (value != null)
                    if (mintotime != value || maxtotime  != value )
                    {
                        mintotime =  (System.TimeSpan)value;
                        maxtotime =  (System.TimeSpan)value;
                        RaisePropertyChanged("totime");
                    }
            }
        }

        public System.TimeSpan maxtime
        {
            get
            {

                // Starts from the latest end minus the earliest start, then adds a day for each
                // wrap. Example: start 22:00..23:00 and end 06:00..07:00 give 07:00-22:00 = -15h;
                // mintotime 06:00 <= 23:00 adds a day, giving 9h.
                System.TimeSpan t = maxtotime - minfromtime;
                if (maxfromtime < minfromtime)
                    t += TimeSpan.FromDays(1);
                // Because the test is <=, an end equal to the latest start counts as the next day.
                // A fixed 08:00 start with a fixed 08:00 end therefore gives 24 hours.
                if (mintotime <= maxfromtime)
                    t += TimeSpan.FromDays(1);
                if (maxtotime < mintotime)
                    t += TimeSpan.FromDays(1);
                return t;
            }
        }

        public bool floatingcomputed
        {
            get
            {
                // True when either window is a range and not a single point, which is exactly the
                // case where fromtime or totime returns null.
                return minfromtime != maxfromtime || mintotime != maxtotime;

            }
        }

        public bool isok
        {
            // When max < min, the window wraps past midnight and membership becomes an OR test.
            // For example, window 22:00..02:00 accepts 23:00 and rejects 03:00, while window
            // 07:00..09:00 accepts only values from 07:00 to 09:00.
            get { return maxfromtime < minfromtime ? standardfromtime >= minfromtime || standardfromtime <= maxfromtime : standardfromtime >= minfromtime && standardfromtime <= maxfromtime; }
        }

        public int shiftid
        {
            get { return _shiftid; }
            set { SetProperty(ref _shiftid, value, "shiftid"); }
        }

        public JalnoTro.EnumDay weekday
        {
            get { return _weekday; }
            set { SetProperty(ref _weekday, value, "weekday"); }
        }

        public System.TimeSpan minfromtime
        {
            get { return _minfromtime; }
            set { SetProperty(ref _minfromtime, value, "minfromtime"); }
        }

        public System.TimeSpan maxfromtime
        {
            get { return _maxfromtime; }
            set { SetProperty(ref _maxfromtime, value, "maxfromtime"); }
        }

        public System.TimeSpan mintotime
        {
            get { return _mintotime; }
            set { SetProperty(ref _mintotime, value, "mintotime"); }
        }

        public System.TimeSpan maxtotime
        {
            get { return _maxtotime; }
            set { SetProperty(ref _maxtotime, value, "maxtotime"); }
        }

        /// <summary>
        /// Stored as given; nothing in this class recomputes it from maxtime or the two windows.
        /// </summary>
        public decimal hours
        {
            get { return _hours; }
            set { SetProperty(ref _hours, value, "hours"); }
        }

        public int weekscheduleid
        {
            get { return _weekscheduleid; }
            set { SetProperty(ref _weekscheduleid, value, "weekscheduleid"); }
        }

        public System.TimeSpan standardfromtime
        {
            get { return _standardfromtime; }
            set { SetProperty(ref _standardfromtime, value, "standardfromtime"); }
        }
        #endregion

        #region Navigation Properties

        public virtual JalnoTro.weekschedule weekschedule
        {
            get { return _weekschedule; }
            set { SetProperty(ref _weekschedule, value, "weekschedule"); }
        }
        #endregion


        #region IEquatable implementation

        public bool KeyEquals(JalnoTro.shift other)
        {
            // Compares shiftid only. other must not be null.
            return (this.shiftid == other.shiftid);
        }

        public Expression<Func<JalnoTro.shift, bool>> GetKeyComparer()
        {
            // The same shiftid test as an expression tree, capturing this instance.
            return other => (this.shiftid == other.shiftid);
        }

        #endregion

    }
}
