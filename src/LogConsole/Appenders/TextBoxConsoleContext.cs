/*
 * Declares an empty internal class in the appenders namespace.
 */
using System.Windows.Forms;

namespace LogConsole.Appenders
{
    class TextBoxConsoleContext
    {
    }
}
