/*
 * Encodes a string to bytes with the given Encoding; with the UTF8 encoding from
 * ConfigStackClientScope, "é" becomes two bytes.
 */
namespace Common.Tools
{
    internal sealed class GroupTokenClientScope
    {
        protected internal static readonly GroupTokenClientScope versionList;

        internal static byte[] FreeDatabase(System.Text.Encoding versionList, string previousOutput)
        {
            return versionList.GetBytes(previousOutput);
        }
    }
}
