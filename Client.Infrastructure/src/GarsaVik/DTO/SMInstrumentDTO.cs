/*
 * Carries one tradable instrument's settings and latest quote values as a plain data contract.
 * Every member is a property over a private field with no logic, so callers fill it member by
 * member and the serializer reads and writes it the same way. Base and counter currencies are
 * nested CurrencyDTO contracts, while margin currency, profit currency and category are flat
 * strings, with the category also held as a separate Guid.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract, Serializable]
    public class SMInstrumentDTO : BaseUpdateDTO
    {
        /// <summary>
        /// Because the class is also marked Serializable, field-based formatters write these
        /// private fields by name, so renaming one changes that format even when the DataMember
        /// properties stay the same.
        /// </summary>
        private Guid _id;
        private string _name;
        private CurrencyDTO _baseCurrency;
        private CurrencyDTO _counterCurrency;
        private string _description;
        private int _priceScale;
        private int _lotSize;
        private int _orderNumber;
        private bool _enabled;
        private int _tickReceiveTimeout;
        /// <summary>
        /// Nullable, so a payload without a culture leaves this null instead of zero.
        /// </summary>
        private int? _cultureId;
        private string _marginCurrency;
        private string _profitCurrency;
        private string _category;
        private Guid _categoryId;
        private decimal _maxAggregatedLotForGroup1;
        private decimal _maxAggregatedLotForGroup2;
        private decimal _markup;
        private bool _swapAutoSync;
        private int _quoteMarkupAsk;
        private int _quoteMarkupBid;
        private byte _identificator;
        private double _lastAsk;
        private double _lastBid;
        private double _volume;
        /// <summary>
        /// Null means no quote time is known; a plain DateTime would default to DateTime.MinValue
        /// instead.
        /// </summary>
        private DateTime? _lastQouteTime;
        private bool _isNotify;

        public SMInstrumentDTO()
        {
        }

        /// <summary>
        /// Order 9 is shared with Description, and DataContractSerializer breaks such ties
        /// alphabetically, so Description is written before Id.
        /// </summary>
        [DataMember(Order = 9)]
        public Guid Id { get => _id; set => _id = value; }

        [DataMember(Order = 1)]
        public string Name { get => _name; set => _name = value; }

        [DataMember(Order = 2)]
        public CurrencyDTO BaseCurrency { get => _baseCurrency; set => _baseCurrency = value; }

        [DataMember(Order = 3)]
        public CurrencyDTO CounterCurrency { get => _counterCurrency; set => _counterCurrency = value; }

        [DataMember(Order = 9)]
        public string Description { get => _description; set => _description = value; }

        [DataMember(Order = 4)]
        public int PriceScale { get => _priceScale; set => _priceScale = value; }

        [DataMember(Order = 6)]
        public int LotSize { get => _lotSize; set => _lotSize = value; }

        [DataMember(Order = 8)]
        public int OrderNumber { get => _orderNumber; set => _orderNumber = value; }

        [DataMember(Order = 10)]
        public bool Enabled { get => _enabled; set => _enabled = value; }

        [DataMember(Order = 11)]
        public int TickReceiveTimeout { get => _tickReceiveTimeout; set => _tickReceiveTimeout = value; }

        /// <summary>
        /// Members without an Order, from here down, are written before all ordered members, in
        /// alphabetical order by name rather than in declaration order.
        /// </summary>
        [DataMember]
        public int? CultureId { get => _cultureId; set => _cultureId = value; }

        [DataMember]
        public string MarginCurrency { get => _marginCurrency; set => _marginCurrency = value; }

        [DataMember]
        public string ProfitCurrency { get => _profitCurrency; set => _profitCurrency = value; }

        [DataMember]
        public string Category { get => _category; set => _category = value; }

        [DataMember]
        public Guid CategoryID { get => _categoryId; set => _categoryId = value; }

        [DataMember]
        public decimal MaxAggregatedLotForGroup1 { get => _maxAggregatedLotForGroup1; set => _maxAggregatedLotForGroup1 = value; }

        [DataMember]
        public decimal MaxAggregatedLotForGroup2 { get => _maxAggregatedLotForGroup2; set => _maxAggregatedLotForGroup2 = value; }

        [DataMember]
        public decimal Markup { get => _markup; set => _markup = value; }

        [DataMember]
        public bool SwapAutoSync { get => _swapAutoSync; set => _swapAutoSync = value; }

        [DataMember]
        public int QuoteMarkupAsk { get => _quoteMarkupAsk; set => _quoteMarkupAsk = value; }

        /// <summary>
        /// Sits between QuoteMarkupAsk and QuoteMarkupBid in source, but these members are
        /// unordered, so its position here has no effect on the serialized sequence.
        /// </summary>
        [DataMember]
        public byte Identificator { get => _identificator; set => _identificator = value; }

        [DataMember]
        public int QuoteMarkupBid { get => _quoteMarkupBid; set => _quoteMarkupBid = value; }

        [DataMember]
        public double LastAsk { get => _lastAsk; set => _lastAsk = value; }

        [DataMember]
        public double LastBid { get => _lastBid; set => _lastBid = value; }

        [DataMember]
        public double Volume { get => _volume; set => _volume = value; }

        [DataMember]
        public DateTime? LastQouteTime { get => _lastQouteTime; set => _lastQouteTime = value; }

        [DataMember]
        public bool IsNotify { get => _isNotify; set => _isNotify = value; }
    }
}
