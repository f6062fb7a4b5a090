using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The quotes service: which instruments' quotes come in.
    /// </summary>
    public interface IQuoteService
    {
        IEnumerable<Guid> ActiveInstruments { get; }

        Task Subscribe(Guid[] instrumentId);

        Task Unsubscribe(Guid[] instrumentId);
    }
}
