namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Serialize interface
    /// </summary>
    public interface ISerializer
    {
        /// <summary>
        /// Serialize data
        /// </summary>
        /// <param name="data">Data to serialize</param>
        void Serialize(ReportDataResult data);
    }
}
