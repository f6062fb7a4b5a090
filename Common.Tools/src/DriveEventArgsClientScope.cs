/*
 * Returns the smaller of two doubles through Math.Min; if either argument is NaN, the result is
 * NaN.
 */
namespace Common.Tools
{
    internal sealed class DriveEventArgsClientScope
    {
        internal static readonly DriveEventArgsClientScope versionList;

        internal static double FreeDatabase(double versionList, double previousOutput)
        {
            return System.Math.Min(versionList, previousOutput);
        }
    }
}
