/*
 * Holds one record that ties a controller id, and optionally the controller object, to a DateTime,
 * with cwakeupid as its only key. Every setter passes its value and property name to the inherited
 * SetProperty, and identity checks look only at that key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Spatial;
using System.Linq.Expressions;
using Lantavex.Entity;

namespace JalnoTro
{
    public class controllerwakeup : BaseModel, IKeyEquatable<controllerwakeup>, Lantavex.Base.IComparableByKey<controllerwakeup>
    {
        private int _cwakeupid;
        
        /// <summary>
        /// This is the key that KeyEquals and GetKeyComparer use, so two instances with the same
        /// cwakeupid count as the same record even if controllerid or dt differ.
        /// </summary>
        public int cwakeupid
        {
            get
            {
                return _cwakeupid;
            }
            set
            {
                SetProperty<int>(ref _cwakeupid, value, "cwakeupid");
            }
        }
        
        private int _controllerid;
        
        public int controllerid
        {
            get
            {
                return _controllerid;
            }
            set
            {
                SetProperty<int>(ref _controllerid, value, "controllerid");
            }
        }
        
        private DateTime _dt;
        
        public DateTime dt
        {
            get
            {
                return _dt;
            }
            set
            {
                SetProperty<DateTime>(ref _dt, value, "dt");
            }
        }
        
        /// <summary>
        /// A null other throws NullReferenceException, because other.cwakeupid is read without a
        /// check.
        /// </summary>
        public bool KeyEquals(controllerwakeup other)
        {
            return cwakeupid == other.cwakeupid;
        }

        /// <summary>
        /// The lambda captures this, so cwakeupid is read when the expression runs, not when it is
        /// built; changing the key afterwards changes what the expression matches.
        /// </summary>
        public Expression<Func<controllerwakeup, bool>> GetKeyComparer()
        {
            return other => cwakeupid == other.cwakeupid;
        }
        
        private controller _controller;
        
        /// <summary>
        /// Nothing in this class keeps this reference and controllerid in step, so setting one
        /// leaves the other as it was.
        /// </summary>
        public virtual controller controller
        {
            get
            {
                return _controller;
            }
            set
            {
                SetProperty<controller>(ref _controller, value, "controller");
            }
        }
    }
}
