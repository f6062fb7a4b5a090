namespace ReportsCollector.ReportInfo
{
    /// <summary>
    /// Zipper interface
    /// </summary>
    public interface IZipper
    {
        /// <summary>
        /// Create zip
        /// </summary>
        /// <param name="folderToZip">Folder don't zipped data</param>
        /// <param name="output">Output path for zipped data</param>
        void CreateZip(string folderToZip, string output);

    }
}
