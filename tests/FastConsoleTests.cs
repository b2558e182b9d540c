/*
 * Checks how FastConsole turns colours and writes into logger entries. For each action,
 * Console.Out is redirected into a StringWriter and the captured lines are read back. The static
 * constructor captures whatever FastConsole's own static initialisation prints, so the banner test
 * can check it whatever order the tests run in. FastConsole keeps its colour and pending text
 * between calls, so some tests rely on state left by an earlier action. The level test turns warn
 * back on in finally so that later tests still see warn entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace LogConsole.Tests
{
    /// <summary>
    /// FastConsole and logger hold static state, so all their tests stay in this one class.
    /// </summary>
    public class FastConsoleTests
    {
        private static readonly string StartupOutput;

        static FastConsoleTests()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // A class constructor runs at most once per type, so forcing it here while output is
            // captured is the only chance to see what it writes.
            RuntimeHelpers.RunClassConstructor(typeof(FastConsole).TypeHandle);
            StartupOutput = output.ToString();
        }

        /// <summary>
        /// Runs the writes and returns the entries they put on the console, each checked for its
        /// "hh:mm tt " time and returned without it.
        /// </summary>
        private static string[] Entries(Action write)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            write();
            // RemoveEmptyEntries drops the empty piece after the final newline, so an action that
            // logs nothing yields an empty array.
            var entries = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var entry in entries)
            {
                // "hh:mm tt" in the invariant culture gives for example "09:05 PM " with its
                // trailing space, which is nine characters, exactly what Substring(9) removes.
                Assert.Matches(@"^(0[1-9]|1[0-2]):[0-5]\d [AP]M \[", entry);
            }

            return entries.Select(entry => entry.Substring(9)).ToArray();
        }

        private static string[] WriteLineIn(ConsoleColor color, string text)
        {
            return Entries(() =>
            {
                FastConsole.ForegroundColor = color;
                FastConsole.WriteLine(text);
            });
        }

        [Fact]
        public void WriteLine_LogsOneEntryAtTheLevelOfItsColour()
        {
            Assert.Equal(new[] { "[error] e" }, WriteLineIn(ConsoleColor.Red, "e"));
            Assert.Equal(new[] { "[warn] w" }, WriteLineIn(ConsoleColor.Yellow, "w"));
            Assert.Equal(new[] { "[gui] g" }, WriteLineIn(ConsoleColor.White, "g"));
            Assert.Equal(new[] { "[transaction] t" }, WriteLineIn(ConsoleColor.Green, "t"));
            Assert.Equal(new[] { "[info] i" }, WriteLineIn(ConsoleColor.Cyan, "i"));
        }

        [Fact]
        public void WriteLine_BlankTextKeepsTheEarlierColourAndEachLineEndsInGray()
        {
            Assert.Equal(new[] { "[info] " }, WriteLineIn(ConsoleColor.Red, ""));
            // Once a line is written, the following WriteLine with no new colour is expected to
            // log at info.
            Assert.Equal(new[] { "[error] disk full", "[info] next" }, Entries(() =>
            {
                FastConsole.ForegroundColor = ConsoleColor.Red;
                FastConsole.WriteLine("disk full");
                FastConsole.WriteLine("next");
            }));
        }

        [Fact]
        public void ForegroundColor_IsNotLoweredByALaterColour()
        {
            // Within one line the most severe colour set wins: Red then Yellow stays error, and
            // Yellow then White stays warn. Only because the colour drops back after each line can
            // "b" log at warn after "a" was error.
            Assert.Equal(new[] { "[error] a", "[warn] b", "[error] c" }, Entries(() =>
            {
                FastConsole.ForegroundColor = ConsoleColor.Red;
                FastConsole.ForegroundColor = ConsoleColor.Yellow;
                FastConsole.WriteLine("a");
                FastConsole.ForegroundColor = ConsoleColor.Yellow;
                FastConsole.ForegroundColor = ConsoleColor.White;
                FastConsole.WriteLine("b");
                FastConsole.ForegroundColor = ConsoleColor.Yellow;
                FastConsole.ForegroundColor = ConsoleColor.Red;
                FastConsole.WriteLine("c");
            }));
        }

        [Fact]
        public void Write_BuffersTextUntilTheNextWriteLine()
        {
            // The Green colour and the "order 42 " text stay pending into the next Entries call,
            // so the later WriteLine logs them together at transaction.
            Assert.Empty(Entries(() =>
            {
                FastConsole.ForegroundColor = ConsoleColor.Green;
                FastConsole.Write("order 42 ");
            }));
            Assert.Equal(new[] { "[transaction] order 42 paid" }, Entries(() => FastConsole.WriteLine("paid")));
        }

        [Fact]
        public void WriteMultiLine_LogsOneEntryPerPieceSplitOnNewline()
        {
            // Pieces are split only on '\n', so the '\r' of a CRLF stays at the end of the first
            // piece.
            Assert.Equal(new[] { "[info] one\r", "[info] two" }, Entries(() => FastConsole.WriteMultiLine("one\r\ntwo")));
        }

        [Fact]
        public void VersionBanner_IsWrittenOnceBeforeAnyEntry()
        {
            Assert.Equal("LogConsole v1.0.0.0 - LogConsole", AssemblyVersionHelper.GetVersionBanner());
            Assert.Equal(AssemblyVersionHelper.GetVersionBanner() + Environment.NewLine, StartupOutput);
        }

        [Fact]
        public void SetLogLevel_SwitchedOffLevelLogsNothingUntilSwitchedOn()
        {
            logger.SetLogLevel(logger.LogLevel.warn, false);
            try
            {
                Assert.Empty(WriteLineIn(ConsoleColor.Yellow, "dropped"));
                Assert.Equal(new[] { "[info] kept" }, WriteLineIn(ConsoleColor.Gray, "kept"));
            }
            finally
            {
                // Runs even if an assertion fails, so the warn level is never left switched off
                // for the other tests in this class.
                logger.SetLogLevel(logger.LogLevel.warn, true);
            }

            Assert.Equal(new[] { "[warn] back" }, WriteLineIn(ConsoleColor.Yellow, "back"));
        }
    }
}
