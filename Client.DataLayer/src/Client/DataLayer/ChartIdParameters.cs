namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ChartIdParameters<TChartId>
    {
        public ChartIdParameters(TChartId chartId)
        {
            ChartId = chartId;
        }

        public TChartId ChartId { get; }
    }
}
