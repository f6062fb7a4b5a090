/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Security.Principal;
using System.Windows;

namespace Common.Tools
{
    internal sealed class DialogSettingsClientScope
    {
        internal static readonly DialogSettingsClientScope versionList;
    }
}
