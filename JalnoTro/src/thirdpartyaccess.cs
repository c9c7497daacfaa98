/*
 * Login record for a third party: a username plus a salt and SHA-256 hash, checked by
 * UserAndPasswordValid; identity is id alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Lantavex.Entity;
using Lantavex.Base;
using Csbehere.commoncs;

namespace JalnoTro
{
    public class thirdpartyaccess : BaseModel, IKeyEquatable<thirdpartyaccess>, IComparableByKey<thirdpartyaccess>
    {
        private int _id;
        private string _username;
        private string _passwordsalt;
        private byte[] _passwordhash;

        #region im
        /// <summary>
        /// Hashes passwordsalt followed by the password via StringUtils and compares the bytes with
        /// passwordhash; SequenceEqual needs equal length and equal bytes, and throws if
        /// passwordhash is null.
        /// </summary>
        private bool PasswordValid(string password)
        {
            return StringUtils.GetSha256HashDataAsBytes(passwordsalt + password).SequenceEqual(passwordhash);
        }

        public bool UserAndPasswordValid(string ausername, string apassword)
        {
            // The username match ignores case under invariant culture; && skips hashing when it
            // fails, a null ausername gives false, and a null stored username throws.
            return (username.Equals(ausername, StringComparison.InvariantCultureIgnoreCase) && PasswordValid(apassword));
        }
        #endregion

        public int id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "id"); }
        }

        public string username
        {
            get { return _username; }
            set { SetProperty(ref _username, value, "username"); }
        }

        public string passwordsalt
        {
            get { return _passwordsalt; }
            set { SetProperty(ref _passwordsalt, value, "passwordsalt"); }
        }

        public byte[] passwordhash
        {
            get { return _passwordhash; }
            set { SetProperty(ref _passwordhash, value, "passwordhash"); }
        }

        #region IKeyEquitable_Generated
        /// <summary>
        /// Porovnani dvou tabulkovych objektu cyp na rovnost primarnich klicu 
        /// </summary>
        /// <param name="other">cyp s kterym chci provest porovnani</param>
        public bool KeyEquals(thirdpartyaccess other)
        {
            // Two unsaved records with id 0 compare equal.
            return this.id == other.id;
        }

        public Expression<Func<thirdpartyaccess, bool>> GetKeyComparer()
        {
            // Captures this, so id is read when the expression runs.
            return other => this.id == other.id;
        }
        #endregion
    }
}
