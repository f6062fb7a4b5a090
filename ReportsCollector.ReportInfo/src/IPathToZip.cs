using System.Collections.Generic;

namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Supplies the file paths that belong in the archive.
    /// </summary>
    public interface IPathToZip
    {
        /// <summary>
        /// Get path to file which need zip
        /// </summary>
        IList<string> GetPathes();
    }
}
