using System;
using System.Diagnostics;

namespace Prisanor.RENNENEX.Common
{
    /// <summary>
    /// Levels for Logger.Log; the number is recorded with the entry.
    /// </summary>
    public enum LoggerLevel
    {
        Level4 = 4
    }

    /// <summary>
    /// StackTrace records the current call stack after the message.
    /// </summary>
    public enum LogLevel
    {
        StackTrace
    }

    /// <summary>
    /// Priorities passed to Logger.Log as the level; Error is level 4, the level errors are logged at.
    /// </summary>
    public class LogPriority
    {
        public enum Priority
        {
            Error = 4
        }
    }

    /// <summary>
    /// Writes the errors caught by the data provider and the business objects to the Application
    /// event log under the source "Prisanor RENNENEX".
    /// </summary>
    public class Logger
    {
        public const string EVENT_SOURCE = "Prisanor RENNENEX";

        public enum EntryType
        {
            Error = EventLogEntryType.Error
        }

        //-----------------------------------------------------------------------------------------
        /// <summary> Logs an error; the level is stored as the entry's event ID.</summary>
        public static void Log(string message, int level)
        {
            EventLog.WriteEntry(EVENT_SOURCE, message, EventLogEntryType.Error, level);
        }

        //-----------------------------------------------------------------------------------------
        public static void Log(string message, LoggerLevel level)
        {
            Log(message, (int)level);
        }

        //-----------------------------------------------------------------------------------------
        public static void Log(string message, EntryType entryType)
        {
            EventLog.WriteEntry(EVENT_SOURCE, message, (EventLogEntryType)entryType);
        }

        //-----------------------------------------------------------------------------------------
        public static void Log(string message, LogLevel level)
        {
            EventLog.WriteEntry(EVENT_SOURCE, message + Environment.NewLine + Environment.StackTrace, EventLogEntryType.Error);
        }
    }
}
