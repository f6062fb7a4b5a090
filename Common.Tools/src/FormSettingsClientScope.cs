/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes two strings and is typed to return a bool.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class FormSettingsClientScope
    {
        internal static readonly FormSettingsClientScope versionList;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
