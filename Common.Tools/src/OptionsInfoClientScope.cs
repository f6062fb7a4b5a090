/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class OptionsInfoClientScope
    {
        // FIELDS //

        protected internal static readonly OptionsInfoClientScope versionList = new OptionsInfoClientScope();
    }
}
