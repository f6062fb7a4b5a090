namespace Model.Client
{
    /// <summary>
    /// A record of the trade history (a closed position or a money transfer): besides the values of
    /// a deal, its close price, commission and swap.
    /// </summary>
    public interface IHistoryRecord : BitmapConverterFunctionType
    {
        double? ClosePrice { get; }

        decimal FullCommission { get; }

        decimal FullOvernight { get; }

        decimal Comission { get; }
    }
}
