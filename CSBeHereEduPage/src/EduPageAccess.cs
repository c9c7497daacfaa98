/*
 * Talks to the school's EduPage web API over HTTPS, using the school name and API key held in
 * EduPageCtx. ReadBaseData downloads the classes, teachers and students as XML and deserializes
 * them into basedata for the people import. WriteBeeps turns recorded authentications into a beeps
 * XML document and posts it as a form field. It then checks the reply and throws when the reply is
 * not an OK status.
 */
namespace CSBeHereEduPage
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net.Http;
	using System.Threading.Tasks;
	using System.Xml;
	using System.Xml.Linq;
	using System.Xml.Serialization;
	using ImportExportLib;
	using System.IO;

	public class EduPageAccess
    {
        /// <summary>
        /// Issues a GET with cmd=getbasedata and deserializes the response stream directly, so a
        /// non-XML reply surfaces as an exception from the serializer.
        /// </summary>
        public static async Task<basedata> ReadBaseData(EduPageCtx edupagectx)
        {
            using (var cl = new HttpClient())
                using (var resp = await cl.GetAsync($"https://{edupagectx.edupage_name}.edupage.org/eduapi?apikey={edupagectx.apikey}&cmd=getbasedata")) 
                    using (var s = await resp.Content.ReadAsStreamAsync())
                    {
                        var serializer = new XmlSerializer(typeof(basedata));
                        return (basedata)serializer.Deserialize(s);
                    }                               
        }

        /// <summary>
        /// Returns the raw reply text only after it has passed both error checks below.
        /// </summary>
        public static async Task<string> WriteBeeps(EduPageCtx edupagectx, IEnumerable<IAuthentication> auths)
        {
            // PersonID prefixes decide the attribute: "S123" yields studentid "123" with teacherid
            // null, "T45" the reverse. A null device ID becomes the fixed prefix plus "0".
            beeps b = new beeps() { items = auths.Select(a => new beep()
                                                            {
                                                                time = a.Time.ToString("yyyy-MM-dd HH:mm:ss"), 
                                                                device = "LANTAVEX."+ a.AuthentDeviceID.GetValueOrDefault(),
                                                                studentid = a.PersonID.StartsWith("S") ? a.PersonID.Substring(1) : null, 
                                                                teacherid = a.PersonID.StartsWith("T") ? a.PersonID.Substring(1) : null,
                                                                type = a.IsEntry ? "entrance" : "exit"
                                                            }).ToArray() };
            StringWriter sw = new StringWriter();
            XmlWriter xw = XmlWriter.Create(sw, new XmlWriterSettings() { Indent = true, OmitXmlDeclaration = true });
            XmlSerializer s = new XmlSerializer(typeof(beeps));
            // Passing a single empty namespace stops the serializer from adding xsi/xsd namespace
            // declarations to the root element.
            s.Serialize(xw, b, new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty }));            
            var xmls = sw.ToString();
            // The whole XML document travels as the single form field "data".
            var content = new FormUrlEncodedContent(new Dictionary<string, string>() { { "data", xmls } });
            string res;
            using (var cl = new HttpClient())
                using (var resp = await cl.PostAsync($"https://{edupagectx.edupage_name}.edupage.org/eduapi?apikey={edupagectx.apikey}&cmd=postbeeps", content)) 
                   res = await resp.Content.ReadAsStringAsync();            
            // A plain-text error reply is caught here before XML parsing, since parsing it as XML
            // would fail.
            if (res .StartsWith("Error")) throw new ApplicationException(res);
            // A normal reply is an XML root element whose status attribute must equal "OK".
            var status = XElement.Parse(res).Attribute("status").Value;
            if (status != "OK")
                throw new ApplicationException($"status should be OK, is \"{status}\"!");
            return res;
        }
    }
}
