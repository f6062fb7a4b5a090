/*
 * Holds a shared instance plus a factory that creates an ArgumentOutOfRangeException from a
 * parameter name and a message, in that order; it is returned, not thrown.
 */
namespace Common.Tools
{
    internal sealed class ToolbarTypeClientScope
    {
        // FIELDS //

        internal static readonly ToolbarTypeClientScope versionList = new ToolbarTypeClientScope();

        internal static System.ArgumentOutOfRangeException FreeDatabase(string versionList, string previousOutput)
        {
            return new System.ArgumentOutOfRangeException(versionList, previousOutput);
        }
    }
}
