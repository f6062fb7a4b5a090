/*
 * Holds a shared instance plus a helper that takes a string and a char and returns an int; every
 * call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class ResourceDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly ResourceDesignerClientScope versionList = new ResourceDesignerClientScope();

        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
