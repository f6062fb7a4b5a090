/*
 * Static slot for one reflected MethodInfo; it stays null until assigned.
 */
using System.Reflection;

namespace Model
{
    internal sealed class MethodCache
    {
        internal static MethodInfo Method;
    }
}
