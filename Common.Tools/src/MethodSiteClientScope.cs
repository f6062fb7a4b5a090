/*
 * Holds a shared instance plus a helper that writes an NLog Debug entry built from a message
 * format and one double argument.
 */
namespace Common.Tools
{
    internal sealed class MethodSiteClientScope
    {
        // FIELDS //

        protected internal static readonly MethodSiteClientScope versionList = new MethodSiteClientScope();

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, double logDisposed)
        {
            versionList.Debug(previousOutput, logDisposed);
        }
    }
}
