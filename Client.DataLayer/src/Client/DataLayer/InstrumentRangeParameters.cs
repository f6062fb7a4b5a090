namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class InstrumentRangeParameters<TInstrumentId, TFrom, TTo>
    {
        public InstrumentRangeParameters(TInstrumentId instrumentId, TFrom from, TTo to)
        {
            InstrumentId = instrumentId;
            From = from;
            To = to;
        }

        public TInstrumentId InstrumentId { get; }

        public TFrom From { get; }

        public TTo To { get; }
    }
}
