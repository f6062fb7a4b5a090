/*
 * Writes an NLog message at Debug level, with the single bool argument filling the {0} placeholder
 * of the message.
 */
namespace Common.Tools
{
    internal sealed class BitmapResolverClientScope
    {
        protected internal static readonly BitmapResolverClientScope versionList;

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput, bool logDisposed)
        {
            versionList.Debug(previousOutput, logDisposed);
        }
    }
}
