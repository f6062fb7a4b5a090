/*
 * Static object-array slot shared across the process; it stays null until assigned.
 */
using System.ComponentModel.Composition;

namespace Model
{
    internal sealed class ObjectArrayHolder
    {
        internal static object[] Values;
    }
}
