/*
 * Shape of the staff reply; LoadPeople reads only Staff, not MessageType.
 */
using System.Collections.Generic;
using ImportExportLib.Bakalari.EntityTypes;

namespace ImportExportLib.Bakalari.Messages
{
    internal class StaffReply
    {
        public string MessageType { get; set; }
        public List<Person> Staff { get; set; }
    }
}
