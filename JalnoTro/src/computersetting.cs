/*
 * Stores per-computer chip reader settings, a mode and a port string, keyed by computername.
 * KeyEquals and GetKeyComparer both compare only computername: the first directly in memory, the
 * second as an expression tree that a caller can hand on to a query.
 */
using System;
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System.Web.UI.WebControls;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class computersetting : BaseModel, IKeyEquatable<computersetting>, IComparableByKey<computersetting>
    {
        private string _computername;
        private ChipReaderMode _chipreadermode;
        private string _chipreaderport;
        public string computername
        {
            get
            {
                return _computername;
            }
            set
            {
                SetProperty(ref _computername, value, "computername");
            }
        }

        public ChipReaderMode chipreadermode
        {
            get
            {
                return _chipreadermode;
            }
            set
            {
                SetProperty(ref _chipreadermode, value, "chipreadermode");
            }
        }

        public string chipreaderport
        {
            get
            {
                return _chipreaderport;
            }
            set
            {
                SetProperty(ref _chipreaderport, value, "chipreaderport");
            }
        }

        /// <summary>
        /// String == is ordinal and case-sensitive in memory, so names that differ only in case are
        /// different keys; other must not be null.
        /// </summary>
        public bool KeyEquals(computersetting other)
        {
            return this.computername == other.computername;
        }

        public Expression<Func<computersetting, bool>> GetKeyComparer()
        {
            // The lambda captures this, so computername is read when the expression is evaluated,
            // not when it is built.
            return other => this.computername == other.computername;
        }
    }
}
