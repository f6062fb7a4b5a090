/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProcessDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly ProcessDesignerClientScope versionList = new ProcessDesignerClientScope();
    }
}
