/*
 * Holds one computed authentication record: a non-nullable id and request time, optional person,
 * duty, activity and area ids, a free-text note, a write timestamp and an optional short presence
 * mode. All members are get/set pairs that pass through the inherited SetProperty, with no
 * validation or derived values.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computeauthentications_Result : BaseModel
    {
        /// <summary>
        /// The only non-nullable integer here; the other ids may be null when the record is not
        /// tied to them.
        /// </summary>
        private int _authenticationid;
        private int? _personid;
        private int? _persondutyid;
        /// <summary>
        /// requesttime and dbwritetime are non-nullable DateTime, so an instance whose times were
        /// never set holds DateTime.MinValue in both.
        /// </summary>
        private DateTime _requesttime;
        private int? _activityid;
        private int? _toareaid;
        /// <summary>
        /// Reference type with no default, so note is null until assigned.
        /// </summary>
        private string _note;
        private DateTime _dbwritetime;
        /// <summary>
        /// Nullable short, so an absent presence mode stays distinct from 0.
        /// </summary>
        private short? _presencemode;
        public int authenticationid
        {
            get
            {
                return _authenticationid;
            }
            set
            {
                SetProperty(ref _authenticationid, value, "authenticationid");
            }
        }

        public int? personid
        {
            get
            {
                return _personid;
            }
            set
            {
                SetProperty(ref _personid, value, "personid");
            }
        }

        public int? persondutyid
        {
            get
            {
                return _persondutyid;
            }
            set
            {
                SetProperty(ref _persondutyid, value, "persondutyid");
            }
        }

        public DateTime requesttime
        {
            get
            {
                return _requesttime;
            }
            set
            {
                SetProperty(ref _requesttime, value, "requesttime");
            }
        }

        public int? activityid
        {
            get
            {
                return _activityid;
            }
            set
            {
                SetProperty(ref _activityid, value, "activityid");
            }
        }

        public int? toareaid
        {
            get
            {
                return _toareaid;
            }
            set
            {
                SetProperty(ref _toareaid, value, "toareaid");
            }
        }

        public string note
        {
            get
            {
                return _note;
            }
            set
            {
                SetProperty(ref _note, value, "note");
            }
        }

        public DateTime dbwritetime
        {
            get
            {
                return _dbwritetime;
            }
            set
            {
                SetProperty(ref _dbwritetime, value, "dbwritetime");
            }
        }

        public short? presencemode
        {
            get
            {
                return _presencemode;
            }
            set
            {
                SetProperty(ref _presencemode, value, "presencemode");
            }
        }
    }
}
