using System;

namespace LogConsole.Appenders
{
    /// <summary>
    /// Writes the version banner, then every log entry, to this process's console.
    /// </summary>
    public class FastConsoleProcessAppender : ILogAppender
    {
        public FastConsoleProcessAppender(string versionBanner)
        {
            Console.WriteLine(versionBanner);
        }

        public void Append(string entry)
        {
            Console.WriteLine(entry);
        }
    }
}
