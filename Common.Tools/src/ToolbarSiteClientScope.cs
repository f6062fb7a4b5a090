/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ToolbarSiteClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarSiteClientScope versionList = new ToolbarSiteClientScope();
    }
}
