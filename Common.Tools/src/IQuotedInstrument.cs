using GarsaVik.Common.Contracts.Client.Global;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;

namespace Common.Tools
{
    /// <summary>
    /// Extends IEditable with instrument data; only the quote prices, the last update time, the
    /// category, the ordering and the tick timeout are settable, and every other member is
    /// read-only to consumers.
    /// </summary>
    public interface IQuotedInstrument : IEditable
    {
        decimal Ask { get; set; }

        decimal Bid { get; set; }

        int PriceScale { get; }

        Guid MarginCurrencyID { get; }

        Guid ProfitCurrencyID { get; }

        string Name { get; }

        bool Enabled { get; }

        decimal LotSize { get; }

        DateTime LastUpdate { get; set; }

        Guid CategoryID { get; set; }

        int OrderNumber { get; set; }

        int TickReceiveTimeout { get; set; }
    }
}
