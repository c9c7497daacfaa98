/*
 * Pairs a person id with an authentication device id and an optional from/to time window. All four
 * values are plain get/set properties routed through the inherited SetProperty, with no logic
 * here.
 */
using JalnoTro;
using Lantavex.Base;
using Lantavex.Entity;
using System;

namespace JalnoTro
{
    public class computepersondeviceaccess_Result : BaseModel
    {
        private int _personid;
        private int _authentdeviceid;
        /// <summary>
        /// Both bounds are nullable; nothing here requires fromdatetime to precede todatetime or
        /// gives a null bound any special meaning.
        /// </summary>
        private DateTime? _fromdatetime;
        private DateTime? _todatetime;
        public int personid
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

        public int authentdeviceid
        {
            get
            {
                return _authentdeviceid;
            }
            set
            {
                SetProperty(ref _authentdeviceid, value, "authentdeviceid");
            }
        }

        public DateTime? fromdatetime
        {
            get
            {
                return _fromdatetime;
            }
            set
            {
                SetProperty(ref _fromdatetime, value, "fromdatetime");
            }
        }

        public DateTime? todatetime
        {
            get
            {
                return _todatetime;
            }
            set
            {
                SetProperty(ref _todatetime, value, "todatetime");
            }
        }
    }
}
