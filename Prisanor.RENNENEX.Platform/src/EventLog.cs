using System;
using Prisanor.RENNENEX.Common;

namespace Prisanor.RENNENEX.Platform
{
	/// <summary>
	/// The program's event log, kept in the database.
	/// </summary>
	public class EventLog
	{
		/// <summary>
		/// Records an exception as an error of the module and function named, with the user, the
		/// Windows user and the computer it happened for, and the stack trace.
		/// </summary>
		public static void SaveExceptionEntry(Exception ex, string ModuleName, string FunctionName, User RequestingUser)
		{
			RequestingUser.myDataProvider.EventLogSet(0, DateTime.Now, (int)System.Diagnostics.EventLogEntryType.Error,
				Utilities.ExceptionToString(ex), ModuleName, FunctionName, RequestingUser.UserName, Environment.UserName,
				Environment.MachineName, "", ex.StackTrace ?? "");
		}
	}
}
