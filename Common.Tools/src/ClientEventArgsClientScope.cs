/*
 * Writes the text to an NLog Logger at Trace level; nothing is written unless the logging
 * configuration enables Trace.
 */
namespace Common.Tools
{
    internal sealed class ClientEventArgsClientScope
    {
        protected internal static readonly ClientEventArgsClientScope versionList;

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Trace(previousOutput);
        }
    }
}
