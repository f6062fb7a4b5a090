/*
 * FreeDatabase returns the IsCopy flag of the MultiWindowSettings it is given, next to a static
 * read-only Instance field.
 */
namespace Client.Components
{
    internal sealed class ActionSite
    {
        protected internal static readonly ActionSite Instance;

        internal static bool FreeDatabase(global::Client.ProgramSettings.MultiWindowSettings versionList)
        {
            return versionList.IsCopy;
        }
    }
}
