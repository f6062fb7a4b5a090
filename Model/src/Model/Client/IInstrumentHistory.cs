using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The history of one instrument: its last ticks.
    /// </summary>
    public interface IInstrumentHistory : System.IDisposable
    {
        IEnumerable<Tick> PublishPciture { get; }

        Instrument Instrument { get; }
    }
}
