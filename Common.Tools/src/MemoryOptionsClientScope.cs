/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MemoryOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly MemoryOptionsClientScope versionList = new MemoryOptionsClientScope();
    }
}
