/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using System.Windows.Controls;

    internal sealed class WindowSettingsClientScope
    {
        // FIELDS //

        internal static readonly WindowSettingsClientScope versionList = new WindowSettingsClientScope();
    }
}
