using System;
using System.Collections.Generic;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Utils;

namespace MilaLio.Data
{
    /// <summary>
    /// One presence of a person as shown: raw and rounded span, activity, area and pauses; or a
    /// block presence made from a vacation.
    /// </summary>
    public class PersonPresence
    {
        public authforpresence StartAuthentication { get; }
        public authforpresence EndAuthentication { get; }

        public activity Activity { get; set; }
        public area Area { get; set; }
        public Interval Interval { get; set; }
        public Interval RoundedInterval { get; set; }
        public bool IsOpen { get; set; }
        public roundedpresence Presence { get; set; }
        public IEnumerable<simplefromtoactivity> Pauses { get; set; }
        public vacation Vacation { get; set; }

        public PersonPresence(authforpresence startAuthentication, authforpresence endAuthentication)
        {
            StartAuthentication = startAuthentication;
            EndAuthentication = endAuthentication;
        }

        public PersonPresence(vacation vacation)
        {
            Vacation = vacation;
        }
    }
}
