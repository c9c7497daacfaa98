/*
 * Upload body: Data holds the presences, and the fixed MessageType is serialized alongside them.
 */
using System.Collections.Generic;
using ImportExportLib.Bakalari.EntityTypes;

namespace ImportExportLib.Bakalari.Messages
{
    internal class WritePresenceRequest
    {
        public List<Presence> Data { get; set; }
        public string MessageType { get; } = "Access.NewPassages";
    }
}
