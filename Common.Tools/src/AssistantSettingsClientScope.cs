/*
 * Returns the seconds component, from 0 to 59, of a DateTime passed by reference; the value is
 * only read and never changed.
 */
namespace Common.Tools
{
    internal sealed class AssistantSettingsClientScope
    {
        internal static readonly AssistantSettingsClientScope versionList;

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Second;
        }
    }
}
