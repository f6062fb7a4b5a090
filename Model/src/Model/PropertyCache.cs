/*
 * Static slot for one reflected PropertyInfo; it stays null until assigned.
 */
using System.Reflection;

namespace Model
{
    internal sealed class PropertyCache
    {
        internal static PropertyInfo Property;
    }
}
