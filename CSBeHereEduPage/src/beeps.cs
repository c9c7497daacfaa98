/*
 * Root element of the upload document, holding the beep entries.
 */
namespace CSBeHereEduPage
{
	using System.Xml.Serialization;

	[XmlRootAttribute()]
	public class beeps
	{

		private beep[] itemsField;

		/// <summary>
		/// Each beep is written directly under the root, without a wrapper element.
		/// </summary>
		[XmlElement("beep")]
		public beep[] items
		{
			get
			{
				return this.itemsField;
			}

			set
			{
				this.itemsField = value;
			}
		}
	}
}
