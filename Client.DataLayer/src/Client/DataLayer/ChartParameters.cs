namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ChartParameters<TId, TInstrumentId, TPeriod, TPeriodCount, TPriceType, TName, TData>
    {
        public ChartParameters(TId id, TInstrumentId instrumentId, TPeriod period, TPeriodCount periodCount, TPriceType priceType, TName name, TData data)
        {
            Id = id;
            InstrumentId = instrumentId;
            Period = period;
            PeriodCount = periodCount;
            PriceType = priceType;
            Name = name;
            Data = data;
        }

        public TId Id { get; }

        public TInstrumentId InstrumentId { get; }

        public TPeriod Period { get; }

        public TPeriodCount PeriodCount { get; }

        public TPriceType PriceType { get; }

        public TName Name { get; }

        public TData Data { get; }
    }
}
