/*
 * Static MemoryStream slot shared across the process; it stays null until assigned.
 */
namespace Model
{
    internal sealed class StreamHolder
    {
        internal static System.IO.MemoryStream Stream;
    }
}
