/*
 * Holds a shared instance plus a helper that subscribes a handler to a System.Timers.Timer's
 * Elapsed event; subscribing twice makes it run twice per tick, and XmlFileInfoClientScope stops
 * the timer.
 */
namespace Common.Tools
{
    using System.Collections.Concurrent;
    using System.ComponentModel.Design;

    internal sealed class ViewQueueClientScope
    {
        // FIELDS //

        protected internal static readonly ViewQueueClientScope versionList = new ViewQueueClientScope();

        internal static void FreeDatabase(System.Timers.Timer versionList, System.Timers.ElapsedEventHandler previousOutput)
        {
            versionList.Elapsed += previousOutput;
        }
    }
}
