using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Common.Tools;
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Global.MoneyTransfer;
using GarsaVik.Common.Contracts.Client.Resources;
using GarsaVik.Common.Contracts.Client.Global.Trade;
using Xunit;

namespace Tests.CommonTools
{
    public class OrderTotalTests
    {
        private sealed class Cache<TValue, TKey> : IEntityCache<TValue, TKey>
        {
            public readonly Dictionary<TKey, TValue> Items = new Dictionary<TKey, TValue>();
            public bool FreeComponent(TKey key, out TValue value) => Items.TryGetValue(key, out value);
        }

        private sealed class Condition : ITradeCondition
        {
            public Guid ID { get; set; }
            public byte[] Timestamp => null;
            public Guid InstrumentID { get; set; }
            public decimal Comission { get; set; }
            public int Spread { get; set; }
            public decimal MinLot { get; set; }
            public decimal MaxLot { get; set; }
            public decimal LotStep { get; set; }
            public decimal LongPositionSwap { get; set; }
            public decimal ShortPositionSwap { get; set; }
            public int MaxOrders { get; set; }
        }

        private sealed class Account : ITradeAccount, ITradeContext
        {
            public Guid ID => Guid.NewGuid();
            public byte[] Timestamp => null;
            public decimal Balance { get; set; }
            public AccountType GetAccountType() => default(AccountType);
            public Guid CurrencyID { get; set; }
            public Guid UserID { get; set; }
            public string Number { get; set; }
            public Guid TradeAccountTypeID => Guid.Empty;
            public long Leverage { get; set; }
            public IEnumerable<IPosition> ActivePositions => new IPosition[0];
            public ITradeAccount FreeComponent => this;
            public GarsaVik.Common.Contracts.Client.Configuration.RowVersion FreeDatabase => null;
            public Guid ClearSymbol => Guid.Empty;
            public bool SortProcess(out Guid id) { id = Guid.Empty; return false; }
        }

        private sealed class Culture : ILocalizationContext
        {
            public int GetLCID() => 1033;
        }

        private static IQuotedInstrument Instrument(Guid id, decimal ask, decimal bid, Guid margin, Guid profit) =>
            QuotedInstrumentExtensions.ClearSymbol(id, ask, bid, 4, margin, profit, "", true, 100000m, DateTime.Now, Guid.Empty, 0, 0);

        [Fact]
        public void OrderTotalIsConvertedIntoTheAccountCurrencyThroughCrossRates()
        {
            Guid eur = Guid.NewGuid(), gbp = Guid.NewGuid(), usd = Guid.NewGuid(), eurGbp = Guid.NewGuid();
            var instruments = new Cache<IQuotedInstrument, Guid>();
            instruments.Items[eurGbp] = Instrument(eurGbp, 0.8502m, 0.8500m, eur, gbp);
            var byCurrencies = new Cache<IQuotedInstrument, Tuple<Guid, Guid>>();
            // EUR -> USD through the direct EUR/USD pair; GBP -> USD through the reversed USD/GBP pair.
            byCurrencies.Items[Tuple.Create(eur, usd)] = Instrument(Guid.NewGuid(), 1.1m, 1.1m, eur, usd);
            byCurrencies.Items[Tuple.Create(usd, gbp)] = Instrument(Guid.NewGuid(), 0.8m, 0.8m, usd, gbp);
            var conditions = new Cache<ITradeCondition, Guid>();
            conditions.Items[eurGbp] = new Condition { InstrumentID = eurGbp, Comission = 5m, LongPositionSwap = -2m, ShortPositionSwap = 1m };
            var account = new Account { CurrencyID = usd, Leverage = 100 };

            var container = new CompositionContainer(new TypeCatalog(typeof(TradeCalculator), typeof(CurrencyConverter)));
            container.ComposeExportedValue<IEntityCache<IQuotedInstrument, Guid>>(instruments);
            container.ComposeExportedValue<IEntityCache<IQuotedInstrument, Tuple<Guid, Guid>>>(byCurrencies);
            container.ComposeExportedValue<IEntityCache<ITradeCondition, Guid>>(conditions);
            container.ComposeExportedValue<ITradeContext>(account);
            container.ComposeExportedValue<ILocalizationContext>(new Culture());
            container.SatisfyImportsOnce(new LocalizableStrings());
            var totals = container.GetExportedValue<ITradeCalculator>();

            OrderTotalDTO total = totals.CalculateOrderTotal(eurGbp, 1m, null, 0.8602m);

            Assert.Equal(5m, total.Commission);
            // 1 lot of 100000 EUR at leverage 100 is 1000 EUR of margin, 1100 USD.
            Assert.Equal(1100m, total.Margin);
            // 100000 * -2 / 10000 = -20 EUR of swap, -22 USD.
            Assert.Equal(-22m, total.Swap);
            // Opening at the ask and valuing at the bid: 100000 * (0.8500 - 0.8502) = -20 GBP, -25 USD.
            Assert.Equal(-25m, total.Total);
            // Closing at 0.8602: 100000 * (0.8602 - 0.8502) = 1000 GBP, 1250 USD.
            Assert.Equal(1250m, total.Profit);
            Assert.Null(total.Loss);

            // An instrument the cache does not know is reported as a missing entity with its id.
            Guid unknown = Guid.NewGuid();
            var missing = Assert.Throws<ExceptionWithDetail<EntityNotFound<Guid>>>(() => totals.CalculateOrderTotal(unknown, 1m, null, null));
            Assert.Equal(unknown, missing.Detail.EntityID);
            Assert.Equal(missing.Detail.ToString(), missing.Message);
        }
    }
}
