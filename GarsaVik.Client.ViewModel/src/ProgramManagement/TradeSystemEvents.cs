/*
 * Two domain events: one carries the name of a changed property, fixed at construction; the other
 * carries no data, so its type alone is the signal.
 */
using GarsaVik.Model;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public sealed class TradeSystemPropertyChangedEvent : DomainEvent
    {
        public TradeSystemPropertyChangedEvent(string propName)
        {
            PropName = propName;
        }

        public string PropName { get; private set; }
    }

    public sealed class TradeSystemsInWorkCollectionChangedEvent : DomainEvent
    {
        public TradeSystemsInWorkCollectionChangedEvent()
        {
        }
    }
}
