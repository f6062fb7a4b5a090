namespace Client.ProgramSettings
{
    /// <summary>
    /// The terminal's settings: the folder under the user's application data that holds its files,
    /// and the name of the base database file there.
    /// </summary>
    public interface IProgramSettings
    {
        string HomeFolderName { get; }

        string DatabaseFileName { get; }

        /// <summary>
        /// Addresses of the login, bars, trade, quotes and error log servers.
        /// </summary>
        string LoginServiceAddressPort { get; }

        string BarsServiceAddressPort { get; }

        string TradeServiceAddressPort { get; }

        string QuotesServiceAddressPort { get; }

        string ErrorLogServerAddressPort { get; }

        /// <summary>
        /// Seconds between the pings on the quotes socket; null leaves the socket's default.
        /// </summary>
        ushort? PingIntervalSec { get; }

        /// <summary>
        /// Name of the program's folder under the user's folders.
        /// </summary>
        string ProgramDirectoryName { get; }

        bool DebugMode { get; }

        /// <summary>
        /// The name of the file the reports' state is saved to.
        /// </summary>
        string FileNameState { get; }

        /// <summary>
        /// The terminal's folder name under the user's documents and temp folders, the layout and
        /// update settings, and the name of the mutex that marks a running terminal.
        /// </summary>
        string RootFolderName { get; }
        bool SkipUseTransitIfPossible { get; }
        bool CheckUpdates { get; }
        string UpdateUrl { get; }
        string ConfigFileName { get; }
        bool SingleWindowMode { get; }
        bool IsEditMode { get; }
        string BrokerType();
        string FreeDatabase();
    }
}
