/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class OptionsEventArgsClientScope
    {
        // FIELDS //

        protected internal static readonly OptionsEventArgsClientScope versionList = new OptionsEventArgsClientScope();
    }
}
