/*
 * One attendance event in the XML sent to EduPage, with every value written as an attribute.
 * WriteBeeps fills it with a formatted time, a device label, the entry or exit type, and either a
 * student or a teacher ID.
 */
namespace CSBeHereEduPage
{
	using System.Xml.Serialization;

	[XmlRootAttribute()]
	public class beep
	{
		private string timeField;

		private string deviceField;

		private string ecardField;

		private string studentidField;

		private string teacheridField;

		private string typeField;

		/// <summary>
		/// Holds the formatted timestamp text, such as date plus 24-hour time to the second, not a
		/// DateTime.
		/// </summary>
		[XmlAttributeAttribute()]
		public string time
		{
			get {
				return this.timeField;
			}

			set {
				this.timeField = value;
			}
		}

		[XmlAttributeAttribute()]
		public string device
		{
			get {
				return this.deviceField;
			}

			set {
				this.deviceField = value;
			}
		}

		[XmlAttributeAttribute()]
		public string ecard
		{
			get {
				return this.ecardField;
			}

			set {
				this.ecardField = value;
			}
		}

		/// <summary>
		/// Left null for teachers; XmlSerializer omits a null string attribute, so only one of
		/// studentid and teacherid appears.
		/// </summary>
		[XmlAttributeAttribute()]
		public string studentid
		{
			get {
				return this.studentidField;
			}

			set {
				this.studentidField = value;
			}
		}

		[XmlAttributeAttribute()]
		public string teacherid
		{
			get {
				return this.teacheridField;
			}

			set {
				this.teacheridField = value;
			}
		}

		/// <summary>
		/// Either "entrance" or "exit", as WriteBeeps sets it from IsEntry.
		/// </summary>
		[XmlAttributeAttribute()]
		public string type
		{
			get {
				return this.typeField;
			}

			set {
				this.typeField = value;
			}
		}
	}
}
