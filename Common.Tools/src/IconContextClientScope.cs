/*
 * Adds fractional minutes to a DateTime, so 10:00 plus 1.5 gives 10:01:30; a result outside the
 * DateTime range throws ArgumentOutOfRangeException.
 */
namespace Common.Tools
{
    internal sealed class IconContextClientScope
    {
        internal static readonly IconContextClientScope versionList;

        internal static System.DateTime FreeDatabase(ref System.DateTime versionList, double previousOutput)
        {
            return versionList.AddMinutes(previousOutput);
        }
    }
}
