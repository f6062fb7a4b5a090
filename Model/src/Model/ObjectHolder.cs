/*
 * Static object slot shared across the process; it stays null until assigned.
 */
namespace Model
{
    internal sealed class ObjectHolder
    {
        internal static object Value;
    }
}
