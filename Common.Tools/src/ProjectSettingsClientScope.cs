/*
 * Holds a shared instance plus a helper that reads the OverNight decimal of a position; a null
 * position throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class ProjectSettingsClientScope
    {
        // FIELDS //

        protected internal static readonly ProjectSettingsClientScope versionList = new ProjectSettingsClientScope();

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.IPosition versionList)
        {
            return versionList.OverNight;
        }
    }
}
