/*
 * Declares two static readonly fields of the class's own type; nothing assigns either one, so both
 * stay null.
 */
using System.Security.Principal;
using System.Windows;

namespace Common.Tools
{
    internal sealed class BitmapSettingsClientScope
    {
        internal static readonly BitmapSettingsClientScope versionList;

        protected internal static readonly BitmapSettingsClientScope previousOutput;
    }
}
