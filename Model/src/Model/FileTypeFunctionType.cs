namespace Model
{
    /// <summary>
    /// An entry of a time series (<see cref="ITimeSeriesSource.GetEntry"/>).
    /// </summary>
    public interface FileTypeFunctionType
    {
    }
}
