/*
 * Converts with an as cast to ConstructorInfo, so null and any member that is not a constructor
 * come back as null.
 */
using System.Reflection;

namespace Common.Tools
{
    internal sealed class WindowListClientScope
    {
        internal static System.Reflection.ConstructorInfo FreeComponent(object versionList)
        {
            return (versionList as ConstructorInfo);
        }
    }
}
