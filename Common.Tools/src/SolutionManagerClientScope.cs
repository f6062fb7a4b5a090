/*
 * Casts an object to MethodBase; a non-null argument of another type throws InvalidCastException,
 * while null passes through unchanged.
 */
using System.Reflection;

namespace Common.Tools
{
    internal sealed class SolutionManagerClientScope
    {
        internal static System.Reflection.MethodBase FreeComponent(object versionList)
        {
            return (MethodBase)versionList;
        }
    }
}
