/*
 * Declares the exception type for edits to already-authorized presence. Its static helper
 * recognises the equivalent database error: it walks an exception's InnerException chain and
 * reports whether the first SqlException found carries error number 50004.
 */
using System;
using System.Runtime.Serialization;

using System.Data.SqlClient;

namespace MilaLio.Modules
{
	/// <summary>
	/// Exception, ktera je vyvolana, kdyz uzivatel zkousi editovat autorizvane misto tam, kde u jiny nez je
	/// blokova prezence
	/// </summary>
	public class PresenceAlreadyAuthorizedException : Exception
	{
		public PresenceAlreadyAuthorizedException() { }

		public PresenceAlreadyAuthorizedException(String message) : base(message) { }

		public PresenceAlreadyAuthorizedException(String message, Exception innerException) : base(message, innerException) { }

		protected PresenceAlreadyAuthorizedException(SerializationInfo info, StreamingContext context) : base(info, context) { }


		public static bool IsExceptionAlreadyAuthorizedException(Exception e)
		{
			while (true)
			{
				// The search stops at the first SqlException. A SqlException nested deeper is
				// never examined, and a chain with no SqlException yields false.
				var sqle = e as SqlException;

				if (sqle != null)
				{
					if (sqle.Number == 50004)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					if (e.InnerException == null)
					{
						return false;
					}

					e = e.InnerException;
				}
			}
		}
	}
}
