/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TemplateSetClientScope
    {
        // FIELDS //

        protected internal static readonly TemplateSetClientScope versionList = new TemplateSetClientScope();
    }
}
