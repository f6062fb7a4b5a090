using System;
using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The bars being built for the instruments are loaded; keywordsList holds the last bar of each instrument they were loaded for.
    /// </summary>
    public sealed class AllBuildingBarsLoadedEvent : DomainEvent
    {
        public AllBuildingBarsLoadedEvent(IDictionary<Guid, IBar> keywordsListValue)
        {
            keywordsList = keywordsListValue;
        }

        public readonly IDictionary<Guid, IBar> keywordsList;
    }
}
