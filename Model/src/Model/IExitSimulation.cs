namespace Model
{
    /// <summary>
    /// Works out the result of exiting a trade on a quote.
    /// </summary>
    public interface IExitSimulation
    {
        decimal SortProcess(BitmapConverterFunctionType trade, FileLoaderFunctionType exit, decimal? spread = null);
    }
}
