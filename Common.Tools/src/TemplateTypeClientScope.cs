/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class TemplateTypeClientScope
    {
        // FIELDS //

        internal static readonly TemplateTypeClientScope versionList = new TemplateTypeClientScope();
    }
}
