/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class SelectionDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionDesignerClientScope versionList = new SelectionDesignerClientScope();

    }
}
