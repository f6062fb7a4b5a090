/*
 * Holds one instrument's quote and settings in plain fields. Each property reads or writes its own
 * field with no checks, so any value is stored as given. Setters of ID, PriceScale,
 * MarginCurrencyID, ProfitCurrencyID, Name, Enabled and LotSize are internal, so only this
 * assembly can set them, for example QuotedInstrumentExtensions.ClearSymbol. Ask, Bid, LastUpdate,
 * CategoryID, OrderNumber and TickReceiveTimeout have public setters.
 */
using System;
using GarsaVik.Common.Contracts.Client.Global;

namespace Common.Tools
{
      /// <summary>
      /// Internal, so code outside this assembly sees instances only through IQuotedInstrument or
      /// IEditable, and gets new ones from QuotedInstrumentExtensions.ClearSymbol.
      /// </summary>
      internal sealed class QuotedInstrument : IQuotedInstrument, IEditable
      {
            /// <summary>
            /// Fields keep their defaults until set: Guid.Empty for ids, zero for numbers, false
            /// for enabled and null for name.
            /// </summary>
            private Guid id;
            private decimal ask;
            private decimal bid;
            private int priceScale;
            private Guid marginCurrencyId;
            private Guid profitCurrencyId;
            private string name;
            private bool enabled;
            private decimal lotSize;
            private DateTime lastUpdate;
            private Guid categoryId;
            private int orderNumber;
            private int tickReceiveTimeout;
        
            public Guid ID
            {
                  get { return id; }
                  // Internal setter: code in other assemblies can read the id but cannot change it
                  // after creation.
                  internal set { id = value; }
            }

            public decimal Ask
            {
                  get { return ask; }
                  // Public setter, so a caller holding the concrete type can refresh the quote in
                  // place. CurrencyConverter reads this value at each conversion.
                  set { ask = value; }
            }

            public decimal Bid {
                  get { return bid; }
                  set { bid = value; }
            }

            public int PriceScale
            {
                  get { return priceScale; }
                  internal set { priceScale = value; }
            }

            public Guid MarginCurrencyID
            {
                  get { return marginCurrencyId; }
                  internal set { marginCurrencyId = value; }
            }

            public Guid ProfitCurrencyID
            {
                  get { return profitCurrencyId; }
                  internal set { profitCurrencyId = value; }
            }

            public string Name
            {
                  get { return name; }
                  internal set { name = value; }
            }

            public bool Enabled
            {
                  get { return enabled; }
                  internal set { enabled = value; }
            }

            public decimal LotSize
            {
                  get { return lotSize; }
                  internal set { lotSize = value; }
            }

            public DateTime LastUpdate
            {
                  get { return lastUpdate; }
                  // Stored as given; nothing here sets it when Ask or Bid change.
                  set { lastUpdate = value; }
            }

            public Guid CategoryID
            {
                  get { return categoryId; }
                  set { categoryId = value; }
            }

            public int OrderNumber
            {
                  get { return orderNumber; }
                  set { orderNumber = value; }
            }

            public int TickReceiveTimeout
            {
                  get { return tickReceiveTimeout; }
                  set { tickReceiveTimeout = value; }
            }
      }
}
