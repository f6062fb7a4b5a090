/*
 * Formats a string with one argument through string.Format, so "Bar {0}" with 5 gives "Bar 5"; a
 * placeholder such as {1} throws FormatException.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common.Tools
{
    internal sealed class DockingPaneDesignerClientScope
    {
        internal static readonly DockingPaneDesignerClientScope versionList;

        internal static string FreeDatabase(string versionList, object previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
