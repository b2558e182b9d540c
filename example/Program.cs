/*
 * Demonstrates FastConsole: each WriteLine becomes one log entry whose level the tests tie to the
 * preceding colour, Write text waits for the next WriteLine, and WriteMultiLine logs each
 * newline-separated piece.
 */
using System;
using LogConsole;

namespace Example
{
    internal static class Program
    {
        private static void Main()
        {
            FastConsole.WriteLine("Starting up");
            FastConsole.ForegroundColor = ConsoleColor.Yellow;
            FastConsole.WriteLine("Disk almost full");
            FastConsole.ForegroundColor = ConsoleColor.Red;
            FastConsole.WriteLine("Could not save the file");
            FastConsole.ForegroundColor = ConsoleColor.Green;
            FastConsole.Write("Order 42 ");
            FastConsole.WriteLine("paid");
            FastConsole.WriteMultiLine("Line one\nLine two");
        }
    }
}
