/*
 * Defines an SMTP settings record: host, port, user name, password bytes, an SSL flag and the
 * sender address and name, each stored through SetProperty. IsSomeFieldSet tells whether any text
 * field or the password holds a value. The nested metadata class supplies display labels for the
 * same members by name. Key equality uses id alone.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace JalnoTro {
    [MetadataType(typeof(smtpsetting.smtpsettingMetadata))]
    public class smtpsetting: BaseModel, Lantavex.Entity.IKeyEquatable<JalnoTro.smtpsetting> , Lantavex.Base.IComparableByKey<JalnoTro.smtpsetting>
    {
        private int _id;
        private string _host;
        private int _port;
        private string _username;
        private byte[] _password;
        private bool _usessl;
        private string _senderemail;
        private string _sendername;

        #region Methods 
        public bool IsSomeFieldSet()
        {
            // Returns false only when host, senderemail, sendername and username are all null or
            // empty and password is null or zero length. Port and usessl are not checked, so a
            // record with only port 25 set still counts as unset.
            return !(String.IsNullOrEmpty(this.host) && String.IsNullOrEmpty(senderemail) && String.IsNullOrEmpty(sendername ) &&
               String.IsNullOrEmpty(username) && (this.password == null || this.password.Length==0));
        }


        /// <summary>
        /// Linked to smtpsetting by the MetadataType attribute above, which matches members by
        /// name. Its fields only carry Display attributes with the labels for the matching
        /// properties, and nothing here creates an instance of it.
        /// </summary>
        internal sealed class smtpsettingMetadata
        {
            [Display(Name = "Server")]
            public int host;
            [Display(Name = "Odesilatel (E-mail)")]
            public int senderemail;
            [Display(Name = "Odesilatel (jméno)")]
            public int sendername ;
            [Display(Name = "Uživatel")]
            public int username;
            [Display(Name = "Heslo")]
            public int password;
        }

        #endregion

        #region Primitive Properties

        public int id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "id"); }
        }

        public string host
        {
            get { return _host; }
            set { SetProperty(ref _host, value, "host"); }
        }

        /// <summary>
        /// An int with no range check, so any value is stored as given.
        /// </summary>
        public int port
        {
            get { return _port; }
            set { SetProperty(ref _port, value, "port"); }
        }

        public string username
        {
            get { return _username; }
            set { SetProperty(ref _username, value, "username"); }
        }

        /// <summary>
        /// Raw bytes; IsSomeFieldSet treats an empty array the same as null.
        /// </summary>
        public byte[] password
        {
            get { return _password; }
            set { SetProperty(ref _password, value, "password"); }
        }

        public bool usessl
        {
            get { return _usessl; }
            set { SetProperty(ref _usessl, value, "usessl"); }
        }

        public string senderemail
        {
            get { return _senderemail; }
            set { SetProperty(ref _senderemail, value, "senderemail"); }
        }

        public string sendername
        {
            get { return _sendername; }
            set { SetProperty(ref _sendername, value, "sendername"); }
        }

        #endregion


        #region IEquatable implementation
        public bool KeyEquals(JalnoTro.smtpsetting other)
        {
            // Compares id only, so the other fields play no part. other must not be null.
            return (this.id == other.id);
        }

        public Expression<Func<JalnoTro.smtpsetting, bool>> GetKeyComparer()
        {
            // The same id test as an expression tree, capturing this instance.
            return other => (this.id == other.id);
        }

        #endregion
    }
}
