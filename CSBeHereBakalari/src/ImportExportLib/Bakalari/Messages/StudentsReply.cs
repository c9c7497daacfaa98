/*
 * Shape of the students reply; LoadPeople reads only Students, not MessageType.
 */
using System.Collections.Generic;
using ImportExportLib.Bakalari.EntityTypes;

namespace ImportExportLib.Bakalari.Messages
{
    internal class StudentsReply
    {
        public string MessageType { get; set; }
        public List<Person> Students { get; set; }
    }
}
