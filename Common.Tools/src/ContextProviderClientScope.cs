/*
 * Holds one writable static MemoryStream, shared by all callers and null until some caller assigns
 * it.
 */
namespace Common.Tools
{
    internal sealed class ContextProviderClientScope
    {
        internal static System.IO.MemoryStream versionList;
    }
}
