/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class StoreEditorClientScope
    {
        // FIELDS //

        internal static readonly StoreEditorClientScope versionList = new StoreEditorClientScope();
    }
}
