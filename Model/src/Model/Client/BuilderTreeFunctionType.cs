using System.Threading;

namespace Model.Client
{
    /// <summary>
    /// Made by the MEF host with the event manager, the instruments processor and the UI context,
    /// and handed to the program environments, the charts and the solutions; the program data
    /// provider takes the instruments from it.
    /// </summary>
    public sealed class BuilderTreeFunctionType
    {
        public BuilderTreeFunctionType(IEventManager eventManager, IInstrumentsProcessor instrumentsProcessor, SynchronizationContext context)
        {
            InstrumentsProcessor = instrumentsProcessor;
        }

        public IInstrumentsProcessor InstrumentsProcessor { get; }
    }
}
