/*
 * Serializable settings picking a simulation type plus on and off durations.
 */
using System;
using System.Runtime.Serialization;

namespace MilaLio
{
    [Serializable]
    [DataContract]
    public class SimulationSettings
    {
        /// <summary>
        /// Several names are aliases: Off and AlwaysOn equal NoRestrictions (0), Ontime and Cyclic
        /// equal InstableConnection (2), and Random follows Ontime, so it is 3.
        /// </summary>
        public enum SimulationType
        {
            NoRestrictions,
            Blackout,
            InstableConnection,
            Off = NoRestrictions,
            Ontime = InstableConnection,
            Random,
            AlwaysOn = NoRestrictions,
            Cyclic = InstableConnection,
        }

        [DataMember]
        public SimulationType Type { get; set; }

        [DataMember]
        public TimeSpan OnTime { get; set; }

        [DataMember]
        public TimeSpan OffTime { get; set; }
    }
}
