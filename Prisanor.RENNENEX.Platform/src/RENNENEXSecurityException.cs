/*
 * Declares a serializable ApplicationException subclass whose constructors pass any message and
 * inner exception unchanged to the base class.
 */
using System;

namespace Prisanor.RENNENEX.Platform
{
	[Serializable]
	public class RENNENEXSecurityException : ApplicationException
	{
		public RENNENEXSecurityException()
		{
		}
		public RENNENEXSecurityException(string message) : base(message)
		{
		}

		public RENNENEXSecurityException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
