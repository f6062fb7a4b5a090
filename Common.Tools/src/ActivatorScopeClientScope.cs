/*
 * Returns DateTime.Now, the local clock time rather than UTC, so the result moves with time zone
 * and clock changes.
 */
namespace Common.Tools
{
    internal sealed class ActivatorScopeClientScope
    {
        internal static readonly ActivatorScopeClientScope versionList;

        internal static System.DateTime FreeDatabase()
        {
            return System.DateTime.Now;
        }
    }
}
