/*
 * Returns the larger of two doubles through Math.Max; if either argument is NaN, the result is
 * NaN.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class DeviceListClientScope
    {
        internal static readonly DeviceListClientScope versionList;

        internal static double FreeDatabase(double versionList, double previousOutput)
        {
            return System.Math.Max(versionList, previousOutput);
        }
    }
}
