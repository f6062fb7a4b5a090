namespace Proxy.Api.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using GarsaVik.PP.Infrastructure.External.Contracts;
    using Ouotes;
    using Ouotes.DTO;
    using Ouotes.Enum;
    using Common;

    /// <summary>
    /// Helps to extract quotes from deltas.
    /// Responsibilities are:
    /// Keep last known quotes per instruments and etalon time.
    /// </summary>
    internal sealed class QuoteExtractor
    {
        /// <summary>
        /// Stores last known deltas per instrument that has already been processed.
        /// </summary>
        private readonly Dictionary<EtalonKey, Quote> _quotes = new Dictionary<EtalonKey, Quote>();

        /// <summary>
        /// Stores (the largest) multipliers by Instrument.
        /// </summary>
        private static readonly Dictionary<InstrumentIdentificators, decimal> Multipliers = new Dictionary<InstrumentIdentificators, decimal>();

        /// <summary>
        /// User to keep track of the latest time passed via Process method.
        /// </summary>
        private DateTime _etalonTime;

        private decimal this[InstrumentIdentificators index]
        {
            get
            {
                lock (Multipliers)
                {
                    if (!Multipliers.ContainsKey(index))
                    {
                        int scale = typeof(InstrumentIdentificators).GetField(index.ToString())
                            .GetCustomAttribute<PriceScaleAttribute>().PriceScale;
                        // Example: a PriceScale of 5 gives 100000, so a delta of 25 adds 0.00025.
                        // Through the int cast, a scale of 10 or more overflows.
                        Multipliers[index] = (decimal)(int)Math.Pow(10, scale);
                    }

                    return Multipliers[index];
                }
            }
        }

        /// <summary>
        /// Processes quotes and deltas into the new ones.
        /// </summary>
        /// <param name="quotes">
        /// Full quotes list.
        /// </param>
        /// <param name="deltas">
        /// Deltas.
        /// </param>
        /// <param name="etalonTime">
        /// Last full quote time.
        /// </param>
        /// <param name="deltaTicks">
        /// Ticks added to the etalon time.
        /// </param>
        /// <returns>
        /// List of processed qutoes.
        /// </returns>
        public IList<Quote> Process(List<Quote> quotes, List<long> deltas, DateTime etalonTime, long deltaTicks)
        {
            // A default etalonTime keeps the last known etalon time; the delta is added to that
            // etalon time, not to the time of the previous call.
            if (etalonTime != default(DateTime))
            {
                _etalonTime = etalonTime;
            }

            DateTime time = _etalonTime.AddTicks(deltaTicks);
            int i;
            Quote q;

            if (quotes != null)
            {
                for (i = 0; i < quotes.Count; i++)
                {
                    q = quotes[i];
                    _quotes[q.EtalonKey] = q;
                }
            }

            List<Quote> result = new List<Quote>();

            if (deltas != null)
            {
                // Deltas come in pairs [code, delta]. A code of 100 or more is an Ask for
                // instrument code-100; any other code is a Bid. An odd count throws at j+1.
                for (int j = 0; j < deltas.Count; j += 2)
                {
                    EtalonPriceType type;
                    InstrumentIdentificators identificator;

                    if (deltas[j] >= 100)
                    {
                        type = EtalonPriceType.Ask;
                        identificator = (InstrumentIdentificators)((byte)(deltas[j] - 100));
                    }
                    else
                    {
                        type = EtalonPriceType.Bid;
                        identificator = (InstrumentIdentificators)((byte)deltas[j]);
                    }

                    long delta = deltas[j + 1];
                    decimal multiplier = this[identificator];

                    Quote quote = new Quote
                    {
                        Ask = (type == EtalonPriceType.Ask) ? _quotes[new EtalonKey(identificator, type)].Ask + ((decimal)delta) / multiplier : 0,
                        Bid = (type == EtalonPriceType.Bid) ? _quotes[new EtalonKey(identificator, type)].Bid + ((decimal)delta) / multiplier : 0,
                        InstrumentId = identificator,
                        Time = time
                    };

                    result.Add(quote);
                    // Each result becomes the base for the next delta, so several deltas for one
                    // key in one batch add up.
                    _quotes[quote.EtalonKey] = quote;
                }
            }

            return result;
        }
    }
}
