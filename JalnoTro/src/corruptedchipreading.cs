/*
 * Stores one reading tied to an authentication device: a write time, a mean value, an optional
 * standard deviation, a bit count and a raw byte array. Identity rests only on
 * corruptedchipreadingid, through KeyEquals and GetKeyComparer. Each setter passes its value and
 * property name to the inherited SetProperty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Spatial;
using System.Linq.Expressions;
using Lantavex.Entity;

namespace JalnoTro
{
    public class corruptedchipreading : BaseModel, IKeyEquatable<corruptedchipreading>, Lantavex.Base.IComparableByKey<corruptedchipreading>
    {
        private int _corruptedchipreadingid;
        
        public int corruptedchipreadingid
        {
            get
            {
                return _corruptedchipreadingid;
            }
            set
            {
                SetProperty<int>(ref _corruptedchipreadingid, value, "corruptedchipreadingid");
            }
        }
        
        private DateTime _writetime;
        
        public DateTime writetime
        {
            get
            {
                return _writetime;
            }
            set
            {
                SetProperty<DateTime>(ref _writetime, value, "writetime");
            }
        }
        
        private float _meandt;
        
        public float meandt
        {
            get
            {
                return _meandt;
            }
            set
            {
                SetProperty<float>(ref _meandt, value, "meandt");
            }
        }
        
        /// <summary>
        /// Unlike meandt, this is nullable, so a reading can carry a mean with no spread; callers
        /// must handle null before doing arithmetic with it.
        /// </summary>
        private Nullable<float> _standarddev;
        
        public Nullable<float> standarddev
        {
            get
            {
                return _standarddev;
            }
            set
            {
                SetProperty<Nullable<float>>(ref _standarddev, value, "standarddev");
            }
        }
        
        /// <summary>
        /// No code here checks bitcount against bytes, so a bitcount of 12 stored beside a 2-byte
        /// array is accepted as is.
        /// </summary>
        private int _bitcount;
        
        public int bitcount
        {
            get
            {
                return _bitcount;
            }
            set
            {
                SetProperty<int>(ref _bitcount, value, "bitcount");
            }
        }
        
        private byte[] _bytes;
        
        /// <summary>
        /// The getter returns the stored array itself, so changing its elements from outside alters
        /// the reading without going through SetProperty.
        /// </summary>
        public byte[] bytes
        {
            get
            {
                return _bytes;
            }
            set
            {
                SetProperty<byte[]>(ref _bytes, value, "bytes");
            }
        }
        
        private int _authentdeviceid;
        
        public int authentdeviceid
        {
            get
            {
                return _authentdeviceid;
            }
            set
            {
                SetProperty<int>(ref _authentdeviceid, value, "authentdeviceid");
            }
        }
        
        /// <summary>
        /// Compares only the key and ignores writetime, bytes and all other values; a null other
        /// throws NullReferenceException.
        /// </summary>
        public bool KeyEquals(corruptedchipreading other)
        {
            return corruptedchipreadingid == other.corruptedchipreadingid;
        }

        /// <summary>
        /// Because the lambda captures this, corruptedchipreadingid is read each time the
        /// expression is evaluated, not when it is built.
        /// </summary>
        public Expression<Func<corruptedchipreading, bool>> GetKeyComparer()
        {
            return other => corruptedchipreadingid == other.corruptedchipreadingid;
        }
        
        private authentdevice _authentdevice;
        
        /// <summary>
        /// Nothing in this class links this reference to authentdeviceid, so each one is set on its
        /// own.
        /// </summary>
        public virtual authentdevice authentdevice
        {
            get
            {
                return _authentdevice;
            }
            set
            {
                SetProperty<authentdevice>(ref _authentdevice, value, "authentdevice");
            }
        }
    }
}
