/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class OptionsResolverClientScope
    {
        // FIELDS //

        protected internal static readonly OptionsResolverClientScope versionList = new OptionsResolverClientScope();
    }
}
