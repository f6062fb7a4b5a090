namespace GarsaVik.Model.Client.MarketData
{
    /// <summary>
    /// Kind of <see cref="Period"/>. The other names are the ones some callers use for the same
    /// kinds.
    /// </summary>
    public enum PeriodType
    {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Tick,
        Volume,
        PreciseMinute,

        M1 = Minute,
        Minute1 = Minute,
        None = Minute,
        H1 = Hour,
        Decapenny = Hour,
        Bar1Day = Day,
        Halfpenny = Day
    }
}
