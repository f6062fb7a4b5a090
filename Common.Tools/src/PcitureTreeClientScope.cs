/*
 * Holds a shared instance plus a helper that writes a plain message at NLog Info level through the
 * given logger.
 */
namespace Common.Tools
{
    internal sealed class PcitureTreeClientScope
    {
        // FIELDS //

        protected internal static readonly PcitureTreeClientScope versionList = new PcitureTreeClientScope();

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Info(previousOutput);
        }
    }
}
