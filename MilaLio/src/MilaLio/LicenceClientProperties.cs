/*
 * Serializable data contract carrying an external identifier and a free-text note.
 */
using System;
using System.Runtime.Serialization;

namespace MilaLio
{
    [Serializable]
    [DataContract]
    public class LicenceClientProperties
    {
        [DataMember]
        public String ExternalID { get; set; }

        [DataMember]
        public String Note { get; set; }
    }
}
