namespace JalnoTro
{
	public static class AuthTypeExt
	{
		/// <summary>
		/// Only the four SW_ values count. Any new AuthType member returns false unless it is added
		/// to the list.
		/// </summary>
		public static bool IsSW(this AuthType at)
		{
			switch (at)
			{
				case AuthType.SW_a:
				case AuthType.SW_b:
				case AuthType.SW_c:
				case AuthType.SW_d:
					return true;
				default:
					return false;
			}
		}
	}
}
