/*
 * Holds a shared instance plus a helper that returns the hash code of a BarPeriod value, as its
 * own GetHashCode supplies it.
 */
namespace Common.Tools
{
    internal sealed class MethodSettingsClientScope
    {
        // FIELDS //

        protected internal static readonly MethodSettingsClientScope versionList = new MethodSettingsClientScope();

        internal static int FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.History.BarPeriod versionList)
        {
            return versionList.GetHashCode();
        }
    }
}
