/*
 * Cast hard-casts an object to a reflection MethodInfo, throwing InvalidCastException otherwise.
 */
using System.Reflection;

namespace Client.Components
{
    internal sealed class SolutionCollection
    {
        internal static MethodInfo Cast(object value)
        {
            return (MethodInfo)value;
        }
    }
}
