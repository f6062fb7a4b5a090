/*
 * Static byte-array slot shared across the process; it stays null until assigned.
 */
namespace Model
{
    internal sealed class ByteArrayHolder
    {
        internal static byte[] Bytes;
    }
}
