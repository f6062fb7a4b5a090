namespace GarsaVik.InterfaceWpf
{
    /// <summary>
    /// Names under the terminal's home folder where database files of older versions are looked for.
    /// </summary>
    public static class Constants
    {
        public const string BackupDirectory = "Backup";

        public const string DownloadsDirectory = "Downloads";
    }
}
