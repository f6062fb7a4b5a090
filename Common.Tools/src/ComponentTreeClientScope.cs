/*
 * Orders two BarPeriod values with CompareTo: a negative result puts the first before the second,
 * zero means they are equal, and a positive result puts it after.
 */
namespace Common.Tools
{
    internal sealed class ComponentTreeClientScope
    {
        internal static readonly ComponentTreeClientScope versionList;

        internal static int FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.History.BarPeriod versionList, GarsaVik.Common.Infrastructure.Interfaces.History.BarPeriod previousOutput)
        {
            return versionList.CompareTo(previousOutput);
        }
    }
}
