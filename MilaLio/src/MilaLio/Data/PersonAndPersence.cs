/*
 * Pairs a person record with its list of presence entries.
 */
using JalnoTro;
using System.Collections.Generic;

namespace MilaLio.Data
{
    public class PersonAndPersence
    {
        public person Person { get; set; }
        public List<PersonPresence> Presence { get; set; }
    }
}
