namespace Model.Client
{
    /// <summary>
    /// Progress of loading the bars of a test: the bars loaded of all, and the bytes loaded
    /// (LoadedBytes) of all (TotalBytes).
    /// </summary>
    public sealed class BarsLoadingProgress
    {
        public BarsLoadingProgress(int loadedBars, int totalBars, long loadedBytes, long totalBytes)
        {
            LoadedBars = loadedBars;
            TotalBars = totalBars;
            LoadedBytes = loadedBytes;
            TotalBytes = totalBytes;
        }

        public int LoadedBars { get; }

        public int TotalBars { get; }

        public long LoadedBytes { get; }

        public long TotalBytes { get; }
    }
}
