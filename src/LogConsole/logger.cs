/*
 * Filters messages by a bit-flag level, stamps each with the current time and sends the entry to
 * the console, to trace listeners and to registered appenders. All state is static and shared by
 * every caller. Because the level field starts at zero, no level logs until SetLogLevel enables
 * it. SetLogParameters picks the two built-in outputs, and the five level methods all go through
 * Log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace LogConsole
{
    /// <summary>
    /// Receives every finished log entry.
    /// </summary>
    public interface ILogAppender
    {
        void Append(string entry);
    }

    public static class logger
    {
        [Flags]
        public enum LogLevel
        {
            info = 1,
            gui = 2,
            transaction = 4,
            warn = 8,
            error = 16,
            all = info | gui | transaction | warn | error
        }

        /// <summary>
        /// Appenders are kept in registration order, and a duplicate registration receives every
        /// entry twice.
        /// </summary>
        private static readonly List<ILogAppender> _appenders = new List<ILogAppender>();
        private static LogLevel _enabledLevels;
        private static bool _logToConsole;
        private static bool _logToTrace;

        /// <summary>
        /// Passed to DateTime.ToString with the invariant culture, so while it is null the general
        /// "G" format is used.
        /// </summary>
        public static string datePattern;

        public static void SetLogParameters(bool logToConsole, bool logToTrace)
        {
            _logToConsole = logToConsole;
            _logToTrace = logToTrace;
        }

        public static void SetLogLevel(LogLevel level, bool enabled)
        {
            // Sets or clears only the given bits, so levels can be toggled in groups: with info
            // and warn on (9), disabling warn leaves 9 & ~8 = 1, just info.
            _enabledLevels = enabled ? _enabledLevels | level : _enabledLevels & ~level;
        }

        public static void RegisterAppender(ILogAppender appender)
        {
            _appenders.Add(appender);
        }

        public static void info(string message)
        {
            Log(LogLevel.info, message);
        }

        public static void gui(string message)
        {
            Log(LogLevel.gui, message);
        }

        public static void transaction(string message)
        {
            Log(LogLevel.transaction, message);
        }

        public static void warn(string message)
        {
            Log(LogLevel.warn, message);
        }

        public static void error(string message)
        {
            Log(LogLevel.error, message);
        }

        private static void Log(LogLevel level, string message)
        {
            if ((_enabledLevels & level) == 0)
            {
                return;
            }

            // The enum formats as its member name, giving for example "<time> [warn] disk full".
            var entry = string.Format(
                "{0} [{1}] {2}",
                DateTime.Now.ToString(datePattern, CultureInfo.InvariantCulture),
                level,
                message);

            if (_logToConsole)
            {
                Console.WriteLine(entry);
            }

            if (_logToTrace)
            {
                Trace.WriteLine(entry);
            }

            // Appenders run after the console and trace outputs, in registration order, and an
            // exception from one stops the ones after it.
            foreach (var appender in _appenders)
            {
                appender.Append(entry);
            }
        }
    }
}
