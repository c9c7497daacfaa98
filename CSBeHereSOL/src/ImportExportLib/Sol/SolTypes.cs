using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ImportExportLib.Sol
{
    /// <summary>One person of the ExportSeznamOsob reply (elements of the same names).</summary>
    public class SOLPersonDTO
    {
        public string JMENO { get; set; }
        public string PRIJMENI { get; set; }
        public string TRIDA { get; set; }
        public string KARTA { get; set; }
        public string KATEG_DOCH { get; set; }
        public string BLOKACE { get; set; }
        public string OSOBA_ID { get; set; }
        public string OSOBA_TYP { get; set; }
    }

    /// <summary>One passage sent to ImportPrichodyOdchody: person number, time, direction, reader.</summary>
    public class SOLAuthenticationDTO
    {
        public string ID { get; set; }
        public DateTime dateTime { get; set; }
        public bool entry { get; set; }
        public string SNIMAC { get; set; }
    }

    /// <summary>The passages document of ImportPrichodyOdchody.</summary>
    [XmlRoot(Namespace = "http://tempuri.org/DSImportPrichodyOdchody.xsd")]
    public class DSImportPrichodyOdchody
    {
        [XmlElement]
        public SOLAuthenticationDTO[] Authentications { get; set; }
    }

    /// <summary>The reply of ImportPrichodyOdchody: result code, text and stored/not stored counts.</summary>
    public class DSImportPrichodyOdchodyResult
    {
        public class ResultRow
        {
            public string KOD { get; set; }
            public string TEXT { get; set; }
            public int ULOZENO { get; set; }
            public int NEULOZENO { get; set; }
        }

        public ResultRow Result { get; set; }

        /// <summary>
        /// Reads the first element that holds a KOD child; null when the reply has none.
        /// </summary>
        public static DSImportPrichodyOdchodyResult FromXml(string xml)
        {
            var row = XDocument.Parse(xml).Descendants().FirstOrDefault(e => e.Elements().Any(c => c.Name.LocalName == "KOD"));
            if (row == null) return null;
            string Value(string name) => row.Elements().FirstOrDefault(c => c.Name.LocalName == name)?.Value;
            return new DSImportPrichodyOdchodyResult
            {
                Result = new ResultRow
                {
                    KOD = Value("KOD")?.Trim(),
                    TEXT = Value("TEXT"),
                    ULOZENO = int.TryParse(Value("ULOZENO"), out var u) ? u : 0,
                    NEULOZENO = int.TryParse(Value("NEULOZENO"), out var n) ? n : 0
                }
            };
        }
    }
}
