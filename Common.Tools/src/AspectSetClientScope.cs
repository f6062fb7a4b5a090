/*
 * Lists every value of an enum type through Enum.GetValues; a Type that is not an enum makes the
 * call throw ArgumentException.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class AspectSetClientScope
    {
        internal static readonly AspectSetClientScope versionList;

        internal static System.Array FreeDatabase(System.Type versionList)
        {
            return System.Enum.GetValues(versionList);
        }
    }
}
