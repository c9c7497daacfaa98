/*
 * Records one door state reading for a controller: its own id, the controller id and reference, a
 * hardware and a database write time, an automated flag and a DoorState value. KeyEquals and
 * GetKeyComparer use controllerdoorstateid alone, so two readings with the same controller and
 * times but different ids are distinct.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Base;
using Lantavex.Entity;
using JalnoTro;
using System.Linq.Expressions;

namespace JalnoTro
{
    public class controllerdoorstate : BaseModel, IKeyEquatable<controllerdoorstate>, IComparableByKey<controllerdoorstate>
    {
        private int _controllerdoorstateid;
        private int _controllerid;
        /// <summary>
        /// hwwritetime and dbwritetime are both non-nullable and separate, so each reading carries
        /// two timestamps that nothing here requires to agree.
        /// </summary>
        private System.DateTime _hwwritetime;
        private System.DateTime _dbwritetime;
        private bool _automated;
        private DoorState _doorstate;
        /// <summary>
        /// Both controllerid and the controller reference are stored; in this class, setting one
        /// does not change the other.
        /// </summary>
        private controller _controller;
        public int controllerdoorstateid
        {
            get
            {
                return _controllerdoorstateid;
            }
            set
            {
                SetProperty(ref _controllerdoorstateid, value, "controllerdoorstateid");
            }
        }

        public int controllerid
        {
            get
            {
                return _controllerid;
            }
            set
            {
                SetProperty(ref _controllerid, value, "controllerid");
            }
        }

        public System.DateTime hwwritetime
        {
            get
            {
                return _hwwritetime;
            }
            set
            {
                SetProperty(ref _hwwritetime, value, "hwwritetime");
            }
        }

        public System.DateTime dbwritetime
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

        public bool automated
        {
            get
            {
                return _automated;
            }
            set
            {
                SetProperty(ref _automated, value, "automated");
            }
        }

        public DoorState doorstate
        {
            get
            {
                return _doorstate;
            }
            set
            {
                SetProperty(ref _doorstate, value, "doorstate");
            }
        }

        public virtual controller controller
        {
            get
            {
                return _controller;
            }
            set
            {
                SetProperty(ref _controller, value, "controller");
            }
        }

        public bool KeyEquals(controllerdoorstate other)
        {
            // other must not be null; an unsaved reading with id 0 equals any other reading with
            // id 0.
            return this.controllerdoorstateid == other.controllerdoorstateid;
        }

        public Expression<Func<controllerdoorstate, bool>> GetKeyComparer()
        {
            // The lambda reads this.controllerdoorstateid when it is evaluated, so it follows
            // later changes to the id.
            return other => this.controllerdoorstateid == other.controllerdoorstateid;
        }
    }
}
