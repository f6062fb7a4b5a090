/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PcitureInfoClientScope
    {
        // FIELDS //

        protected internal static readonly PcitureInfoClientScope versionList = new PcitureInfoClientScope();
    }
}
