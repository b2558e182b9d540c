/*
 * Routes console-style text into the logger, with the colour set before a line choosing the log
 * level: White goes to gui, Green to transaction, Red to error, Yellow to warn, and every other
 * colour to info. Write buffers fragments in a shared pending string, and WriteLine prepends them
 * and logs the whole line. After each line, both colour fields fall back to Gray.
 */
using System;
using LogConsole.Appenders;

namespace LogConsole
{
    public static class FastConsole
    {
        /// <summary>
        /// Colour requested through the setter; it becomes the logging colour only once
        /// non-whitespace text is written.
        /// </summary>
        private static ConsoleColor
            _requestedForegroundColor =
                ConsoleColor.Gray; //assume that all lines will be set to gray at the end of each line.
        private static ConsoleColor _foregroundColor = ConsoleColor.Gray;
        private static string _pendingLine = string.Empty;

        /// <summary>
        /// Runs once before first use, so every line reaches a logger with the version-banner
        /// appender and a 12-hour time pattern.
        /// </summary>
        static FastConsole()
        {
            logger.SetLogParameters(false, false);
            logger.SetLogLevel(logger.LogLevel.all, true);
            logger.RegisterAppender(new FastConsoleProcessAppender(AssemblyVersionHelper.GetVersionBanner()));
            logger.datePattern = "hh:mm tt";
        }

        public static ConsoleColor ForegroundColor
        {
            private get { return _foregroundColor; }
            set
            {
                // Requests are ignored when they would replace a stronger colour already
                // requested: after Red, White, Gray, Green and Yellow are ignored; after Yellow,
                // White, Gray and Green are ignored; after Gray, DarkGray is ignored. For example,
                // setting Red then White still logs the line as an error.
                if ((_requestedForegroundColor == ConsoleColor.Gray && value == ConsoleColor.DarkGray) ||
                    (_requestedForegroundColor == ConsoleColor.Red && value == ConsoleColor.White) ||
                    (_requestedForegroundColor == ConsoleColor.Red && value == ConsoleColor.Gray) ||
                    (_requestedForegroundColor == ConsoleColor.Red && value == ConsoleColor.Green) ||
                    (_requestedForegroundColor == ConsoleColor.Red && value == ConsoleColor.Yellow) ||
                    (_requestedForegroundColor == ConsoleColor.Yellow && value == ConsoleColor.White) ||
                    (_requestedForegroundColor == ConsoleColor.Yellow && value == ConsoleColor.Gray) ||
                    (_requestedForegroundColor == ConsoleColor.Yellow && value == ConsoleColor.Green))
                {
                    return;
                }

                _requestedForegroundColor = value;
            }
        }

        public static void WriteLine(string value = "")
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Whitespace-only text keeps the colour already applied, which is Gray unless an
                // earlier Write applied a request.
                _foregroundColor = _requestedForegroundColor;
            }

            value = _pendingLine + value;
            _pendingLine = string.Empty;
            switch (ForegroundColor)
            {
                case ConsoleColor.Black:
                case ConsoleColor.DarkBlue:
                case ConsoleColor.DarkGreen:
                case ConsoleColor.DarkCyan:
                case ConsoleColor.DarkRed:
                case ConsoleColor.DarkMagenta:
                case ConsoleColor.DarkYellow:
                case ConsoleColor.Gray:
                case ConsoleColor.DarkGray:
                case ConsoleColor.Blue:
                case ConsoleColor.Cyan:
                case ConsoleColor.Magenta:
                    logger.info(value);
                    break;
                case ConsoleColor.White:
                    logger.gui(value);
                    break;
                case ConsoleColor.Green:
                    logger.transaction(value);
                    break;
                case ConsoleColor.Red:
                    logger.error(value);
                    break;
                case ConsoleColor.Yellow:
                    logger.warn(value);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            // The reset means a colour lasts for one line only, and a request followed by a blank
            // WriteLine is discarded.
            _foregroundColor = ConsoleColor.Gray;
            _requestedForegroundColor = ConsoleColor.Gray;
        }

        public static void Write(string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
            {
                _foregroundColor = _requestedForegroundColor;
            }

            // Nothing is logged until the next WriteLine.
            _pendingLine += message;
        }

        public static void WriteMultiLine(string multiline)
        {
            // Splits only on newline, so a carriage return from CRLF text stays at the end of each
            // logged line.
            foreach (var line in multiline.Split('\n'))
            {
                WriteLine(line);
            }
        }
    }
}
