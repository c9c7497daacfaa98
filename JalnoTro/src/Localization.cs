/*
 * Sets the culture used by ModelResources lookups to Vietnamese (vi-VN).
 */
using System.Globalization;

namespace JalnoTro
{
	public class Localization
	{

		public static void LocalizeToMIVEZO()
		{
			ModelResources.Culture = new CultureInfo("vi-VN");
		}
	}
}
