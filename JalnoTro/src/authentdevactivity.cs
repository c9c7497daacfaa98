/*
 * Links an authentication device to an activity at a given priority, with every setter raising
 * PropertyChanged through SetProperty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;
using Lantavex.Base;
using System.Linq.Expressions;

namespace JalnoTro {
    public class authentdevactivity: BaseModel, IKeyEquatable<authentdevactivity>, IComparableByKey<authentdevactivity> {
        private int _authentdeviceid;
        private short _priority;
        private int _activityid;

        private activity _activity;
        private authentdevice _authentdevice;

        public int authentdeviceid {
            get { return _authentdeviceid; }
            set { SetProperty(ref _authentdeviceid, value); }
        }
        public short priority {
            get { return _priority; }
            set { SetProperty(ref _priority, value); }
        }
        public int activityid {
            get { return _activityid; }
            set { SetProperty(ref _activityid, value); }
        }

        public virtual activity activity {
            get { return _activity; }
            set { SetProperty(ref _activity, value); }
        }
        public virtual authentdevice authentdevice {
            get { return _authentdevice; }
            set { SetProperty(ref _authentdevice, value); }
        }

		#region IComparableByKey<authentdevactivity> implementation
		/// <summary>
		/// The key is the pair authentdeviceid and priority; activityid is not part of it. Device 3
		/// at priority 1 matches another device 3 at priority 1 even when their activities differ.
		/// </summary>
		public bool KeyEquals(authentdevactivity other) {
			return this.authentdeviceid == other.authentdeviceid && this.priority == other.priority;
		}

		/// <summary>
		/// Same pair as KeyEquals, built as an expression over this instance's values as they are
		/// when the expression is evaluated.
		/// </summary>
		public Expression<Func<authentdevactivity, bool>> GetKeyComparer() {
			return other => this.authentdeviceid == other.authentdeviceid && this.priority == other.priority;
		}
		#endregion

    }
}
