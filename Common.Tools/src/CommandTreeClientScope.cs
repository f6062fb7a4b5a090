/*
 * Wraps a byte array in a MemoryStream without copying it, so writes to the stream change the
 * array and the stream's length cannot grow.
 */
namespace Common.Tools
{
    internal sealed class CommandTreeClientScope
    {
        internal static readonly CommandTreeClientScope versionList;

        internal static System.IO.MemoryStream FreeDatabase(byte[] versionList)
        {
            return new System.IO.MemoryStream(versionList);
        }
    }
}
