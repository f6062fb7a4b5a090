namespace Model
{
    /// <summary>
    /// Works out the spread of a trade on a quote.
    /// </summary>
    public interface ISpreadCalculator
    {
        decimal ClearSymbol(BitmapConverterFunctionType trade, FileLoaderFunctionType quote);
    }
}
