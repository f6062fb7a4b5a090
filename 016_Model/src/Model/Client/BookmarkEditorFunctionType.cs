using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// An entry was written to the system log.
    /// </summary>
    public sealed class BookmarkEditorFunctionType : DomainEvent
    {
        public BookmarkEditorFunctionType(LogEntryModel entry)
        {
            Entry = entry;
        }

        public LogEntryModel Entry { get; private set; }
    }
}
