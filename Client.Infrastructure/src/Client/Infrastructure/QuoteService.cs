/*
 * Rebuilds full bid and ask prices from compact delta tokens sent by the server. UpdateQuotes
 * first moves the shared quote time forward. It then stores any complete quotes from the response
 * as bases, and decodes token pairs into new quotes whose price is the stored base for that
 * instrument and side plus a scaled delta. Each decoded quote replaces its base, so later deltas
 * build on it. The per-instrument divisor comes from a static, locked cache filled by reading the
 * PriceScaleAttribute on the enum field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Proxy.Api.Common;
using Proxy.Api.Ouotes.DTO;
using Proxy.Api.Ouotes.Enum;

namespace Client.Infrastructure
{
    sealed class QuoteService
    {
        private DateTime _lastQuotesTime ;
        /// <summary>
        /// Latest quote per key, serving as the base that each price delta is added to.
        /// </summary>
        private readonly Dictionary<EtalonKey, Quote> _isolatedQuotes = new Dictionary<EtalonKey, Quote>();
        public QuoteService()
        {
        }

        /// <summary>
        /// Static and guarded by a lock in the indexer, so all instances share one divisor cache
        /// and each instrument's divisor is computed once.
        /// </summary>
        static readonly Dictionary<InstrumentIdentificators, decimal> _scales = new Dictionary<InstrumentIdentificators, decimal>();

        decimal this[InstrumentIdentificators id]
        {
            get
            {
                lock (_scales)
                {
                    if (!_scales.ContainsKey(id))
                    {
                        var scale = typeof(InstrumentIdentificators).GetField(id.ToString()).GetCustomAttribute<PriceScaleAttribute>().PriceScale;
                        // Stores 10 to the power of the attribute's scale; a scale of 5 gives a
                        // divisor of 100000.
                        _scales[id] = (int)Math.Pow(10, scale);
                    }

                    return _scales[id];
                }
            }
        }

        public IList<Quote> UpdateQuotes(List<Quote> response, List<long> quotesToken, DateTime time, long serverTime)
        {
            // The server tick offset is applied to the passed time, and the stored time keeps the
            // larger of the stored and adjusted times.
            var adjustedTime = time.AddTicks(serverTime);
            if (adjustedTime > this._lastQuotesTime)
                this._lastQuotesTime = adjustedTime;

            if (response != null)
            {
                for (int i = 0; i < response.Count; i++)
                {
                    var quote = response[i];
                    _isolatedQuotes[quote.EtalonKey] = quote;
                }
            }

            var quotes = new List<Quote>();
            if (quotesToken != null)
            {
                // Tokens come in pairs, an instrument code followed by a price delta, so the loop
                // steps by two.
                for (int i = 0; i < quotesToken.Count; i += 2)
                {
                    EtalonPriceType priceType;
                    InstrumentIdentificators instrumentId;
                    //нечетным разделитель социальную на котировки бид аск
                    if (quotesToken[i] >= 100)
                    {
                        // A code of 100 or more marks an ask, so 103 decodes to instrument 3 on
                        // the ask side, while 3 alone would be its bid.
                        priceType = EtalonPriceType.Ask;
                        instrumentId = (InstrumentIdentificators)(byte)
                            (quotesToken[i] - 100);
                    }
                    else
                    {
                        priceType = EtalonPriceType.Bid;
                        instrumentId = (InstrumentIdentificators)(byte)quotesToken[i];
                    }
                    //четное цена
                    long serialisedPrice = quotesToken[i + 1];
                    decimal scale = this[instrumentId];
                    // Only the side named by the code is filled and the other side is 0. For
                    // example, a stored ask of 1.2000 with delta 150 and divisor 100000 gives
                    // 1.20150. The base for that instrument and side must already be stored, or
                    // the dictionary lookup throws.
                    Quote quote = new Quote
                    {
                        Ask = priceType == EtalonPriceType.Ask ?
                            _isolatedQuotes[new EtalonKey(instrumentId, EtalonPriceType.Ask)].Ask + serialisedPrice / scale : 0,
                        Bid = priceType == EtalonPriceType.Bid ?
                            _isolatedQuotes[new EtalonKey(instrumentId, EtalonPriceType.Bid)].Bid + serialisedPrice / scale : 0,
                        InstrumentId = instrumentId,
                        Time = _lastQuotesTime,
                    };

                    quotes.Add(quote);

                    // Replacing the base lets the next delta for the same key build on this price.
                    _isolatedQuotes[quote.EtalonKey] = quote;
                }
            }
            return quotes;
        }
    }
}
