/*
 * IsSW returns true only for the four SW_ values of AuthType listed in the switch, and false for
 * any other value.
 */
namespace JalnoTro
{
	public static class AuthTypeExt
	{
		public static bool IsSW(this AuthType at)
		{
			switch (at)
			{
				case AuthType.SW_Unknown:
				case AuthType.SW_Desktop:
				case AuthType.SW_Mobile:
				case AuthType.SW_WWW:
					return true;
				default:
					return false;
			}
		}
	}
}
