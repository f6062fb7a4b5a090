/*
 * Returns the minute component, from 0 to 59, of a DateTime passed by reference.
 */
namespace Common.Tools
{
    internal sealed class DomainScopeClientScope
    {
        internal static readonly DomainScopeClientScope versionList;

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Minute;
        }
    }
}
