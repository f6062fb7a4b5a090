/*
 * Returns DateTime.Now, the local time with Kind Local; ActivatorScopeClientScope returns the same
 * value.
 */
using System.Windows;
using System.Windows.Controls;

namespace Common.Tools
{
    internal sealed class DockingPaneResolverClientScope
    {
        internal static readonly DockingPaneResolverClientScope versionList;

        internal static System.DateTime FreeDatabase()
        {
            return System.DateTime.Now;
        }
    }
}
