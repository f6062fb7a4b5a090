using System.Collections.Generic;
using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// Several entries were written to the system log at once.
    /// </summary>
    public sealed class AssistantConverterFunctionType : DomainEvent
    {
        public AssistantConverterFunctionType(IEnumerable<LogEntryModel> entries)
        {
            Entries = entries;
        }

        public IEnumerable<LogEntryModel> Entries { get; private set; }
    }
}
