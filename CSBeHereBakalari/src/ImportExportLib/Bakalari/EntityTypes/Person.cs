/*
 * Person read from the student and staff lists. ID, names, Deleted, ClassName and ExtraItems come
 * from JSON. The JsonIgnore members are set by LoadPeople or are derived. The chip code is looked
 * up in ExtraItems under FieldWithChip and turned into at most one keyinfo using PersonChipFormat.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using static ImportExportLib.Import;

namespace ImportExportLib.Bakalari.EntityTypes
{
    public class Person : IPerson
    {
        public string ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool Deleted { get; set; }
        public string ClassName { get; set; }


        [JsonIgnore]
        public string PersonKeyCode
        {
            get
            {
                // Null when the item is absent. ExtraItems and FieldWithChip must both be
                // non-null, or the lookup throws.
                return ExtraItems.TryGetValue(FieldWithChip, out string v)? v:null;
            }
        }
        [JsonIgnore]
        public string PersonType { get; set; }
        [JsonIgnore]
        public string Group => ClassName;
        [JsonIgnore]
        public keyinfo[] Keys
        {
            get
            {
                // Without a code, or when the conversion throws, the person gets no keys instead
                // of an error.
                if (string.IsNullOrEmpty(PersonKeyCode)) return Array.Empty<keyinfo>();
                keyinfo key;
                try
                {
                    key = new keyinfo(Import.GetKeyTechId(PersonChipFormat), Import.GetKeyBytes(PersonKeyCode, PersonChipFormat), PersonKeyCode);
                }
                catch
                {
                    return Array.Empty<keyinfo>();
                }
                return new [] { key };
            }
        }
        [JsonIgnore]
        public int TeamId { get; set; }
        [JsonIgnore]
        public bool ForceTeam { get; set; }
        [JsonIgnore]
        public ChipImportFormat PersonChipFormat { get; set; }
        [JsonConverter(typeof(ArrayToDictionaryConverter<string, string>), "Name", "Value")]
        public Dictionary<string, string> ExtraItems { get; set; }
        [JsonIgnore]
        public string FieldWithChip { get; set; }
        public override string ToString() => ID + " " + FirstName + " " + LastName + " [" + ClassName + "]";
        [JsonIgnore]
        public bool UpdateOnly => false;
    }
}
