/*
 * XML data model that XmlSerializer fills from the EduPage base-data reply. The root holds three
 * arrays: classes, teachers and students. Each entry carries its data as XML attributes rather
 * than child elements. Students link to classes through classid, which the import resolves against
 * class id to get the class name. Card text comes from ekarty_t1.
 */
namespace CSBeHereEduPage
{
	using System.Xml.Serialization;

	/// <summary>
	/// Without an explicit name the root element is expected to be named basedata, after the class.
	/// </summary>
	[XmlRootAttribute()]
	public class basedata
	{
		
		private @class[] classesField;

		private teacher[] teachersField;

		private student[] studentsField;

		/// <summary>
		/// With no array attributes, each array is read from a wrapper element named after the
		/// property, whose items are named after the item type, such as class inside classes. An
		/// array stays null when its wrapper is absent.
		/// </summary>
		public @class[] classes
		{
			get {
				return this.classesField;
			}

			set {
				this.classesField = value;
			}
		}

		public teacher[] teachers
		{
			get {
				return this.teachersField;
			}

			set {
				this.teachersField = value;
			}
		}

		public student[] students
		{
			get {
				return this.studentsField;
			}

			set {
				this.studentsField = value;
			}
		}

		public class @class
		{
			
			private string idField;

			private string nameField;

			/// <summary>
			/// Read from an attribute; this value is the dictionary key the import matches against
			/// student.classid.
			/// </summary>
			[XmlAttributeAttribute()]
			public string id
			{
				get {
					return this.idField;
				}

				set {
					this.idField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string name
			{
				get {
					return this.nameField;
				}

				set {
					this.nameField = value;
				}
			}
		}

		/// <summary>
		/// Teacher records have no class link, so the import assigns no group to teachers.
		/// </summary>
		public class teacher
		{
			
			private string idField;

			private string firstnameField;

			private string lastnameField;

			private string ekarty_t1Field;
			
			private string ekarty_t6Field;

			[XmlAttributeAttribute()]
			public string id
			{
				get {
					return this.idField;
				}

				set {
					this.idField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string firstname
			{
				get {
					return this.firstnameField;
				}

				set {
					this.firstnameField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string lastname
			{
				get {
					return this.lastnameField;
				}

				set {
					this.lastnameField = value;
				}
			}

			/// <summary>
			/// Card text passed to the key decoder; an unparseable value produces a warning instead
			/// of a key.
			/// </summary>
			[XmlAttributeAttribute()]
			public string ekarty_t1
			{
				get {
					return this.ekarty_t1Field;
				}

				set {
					this.ekarty_t1Field = value;
				}
			}
			
			[XmlAttributeAttribute()]
			public string ekarty_t6
			{
				get
				{
					return this.ekarty_t6Field;
				}
			
				set
				{
					this.ekarty_t6Field = value;
				}
			}
		}

		public class student
		{
			
			private string idField;

			private string firstnameField;

			private string lastnameField;

			private string classidField;

			private string ekarty_t1Field;
			
			private string ekarty_t6Field;

			[XmlAttributeAttribute()]
			public string id
			{
				get {
					return this.idField;
				}

				set {
					this.idField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string firstname
			{
				get {
					return this.firstnameField;
				}

				set {
					this.firstnameField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string lastname
			{
				get {
					return this.lastnameField;
				}

				set {
					this.lastnameField = value;
				}
			}

			/// <summary>
			/// Must equal the id of some class entry, or the import throws when it looks up the
			/// class name.
			/// </summary>
			[XmlAttributeAttribute()]
			public string classid
			{
				get {
					return this.classidField;
				}

				set {
					this.classidField = value;
				}
			}

			[XmlAttributeAttribute()]
			public string ekarty_t1
			{
				get {
					return this.ekarty_t1Field;
				}

				set {
					this.ekarty_t1Field = value;
				}
			}
			
			[XmlAttributeAttribute()]
			public string ekarty_t6
			{
				get
				{
					return this.ekarty_t6Field;
				}
			
				set
				{
					this.ekarty_t6Field = value;
				}
			}
		}
	}
}
