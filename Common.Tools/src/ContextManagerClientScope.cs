/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a Stream and a CompressionMode and is typed to return a DeflateStream.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class ContextManagerClientScope
    {
        internal static readonly ContextManagerClientScope versionList;

        internal static System.IO.Compression.DeflateStream FreeDatabase(System.IO.Stream versionList, System.IO.Compression.CompressionMode previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
