/*
 * Holds a shared instance plus a helper that stops a System.Timers.Timer so Elapsed stops firing;
 * unlike disposal, a later Start can run it again.
 */
namespace Common.Tools
{
    using System.Collections.Concurrent;

    internal sealed class XmlFileInfoClientScope
    {
        // FIELDS //

        protected internal static readonly XmlFileInfoClientScope versionList = new XmlFileInfoClientScope();

        internal static void FreeDatabase(System.Timers.Timer versionList)
        {
            versionList.Stop();
        }
    }

}
