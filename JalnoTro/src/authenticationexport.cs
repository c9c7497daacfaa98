/*
 * Represents one export: its date, an optional person link and a collection of authentications;
 * setters raise PropertyChanged through SetProperty, and the collection starts as an empty
 * ObservableCollection so it is never null on a new instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;
using Lantavex.Base;
using System.Linq.Expressions;
using System.Data.Entity;

namespace JalnoTro
{
    public class authenticationexport: BaseModel, IKeyEquatable<authenticationexport>, IComparableByKey<authenticationexport>
    {
        private int _authenticationexportid;
        private int? _personid;
        /// <summary>
        /// Non-nullable, so an unset exportdate reads as DateTime.MinValue.
        /// </summary>
        private DateTime _exportdate;

        private ICollection<authentication> _authentications;
        private person _person;


        public authenticationexport() {
            authentications = new ObservableCollection<authentication>();
        }

        public int authenticationexportid {
            get { return _authenticationexportid; }
            set { SetProperty(ref _authenticationexportid, value); }
        }
        public int? personid {
            get { return _personid; }
            set { SetProperty(ref _personid, value); }
        }
        public DateTime exportdate {
            get { return _exportdate; }
            set { SetProperty(ref _exportdate, value); }
        }

        public virtual ICollection<authentication> authentications {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value); }
        }
        public virtual person person {
            get { return _person; }
            set { SetProperty(ref _person, value); }
        }

        #region IComparableByKey<authenticationexport> implementation

        /// <summary>
        /// other must not be null; two exports are key-equal when authenticationexportid matches,
        /// even if their exportdate values differ.
        /// </summary>
        public bool KeyEquals(authenticationexport other) {
            return this.authenticationexportid == other.authenticationexportid;
        }

        /// <summary>
        /// Captures this, so the id is read when the expression is evaluated or translated, not
        /// when it is built.
        /// </summary>
        public Expression<Func<authenticationexport, bool>> GetKeyComparer() {
            return other => this.authenticationexportid == other.authenticationexportid;
        }
        #endregion
    }
}
