/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an Assembly and is typed to return a string.
 */
using System.Windows.Controls;

namespace Common.Tools
{
    internal sealed class DiskLoaderClientScope
    {
        protected internal static readonly DiskLoaderClientScope versionList;

        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
