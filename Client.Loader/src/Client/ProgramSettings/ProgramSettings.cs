using System.ComponentModel.Composition;
using System.Configuration;

namespace Client.ProgramSettings
{
    /// <summary>
    /// The terminal's program settings, read from the appSettings of its configuration file
    /// (garsaVikMarketplace.exe.config, App.config). A malformed file throws
    /// ConfigurationErrorsException, which Main reports.
    /// </summary>
    [Export(typeof(IProgramSettings))]
    public sealed class ProgramSettings : IProgramSettings
    {
        public static ProgramSettings LoadSettings()
        {
            var values = ConfigurationManager.AppSettings;
            ushort pingInterval;
            return new ProgramSettings
            {
                HomeFolderName = values["HomeFolderName"],
                DatabaseFileName = values["DatabaseFileName"],
                LoginServiceAddressPort = values["LoginServiceAddressPort"],
                BarsServiceAddressPort = values["BarsServiceAddressPort"],
                TradeServiceAddressPort = values["TradeServiceAddressPort"],
                QuotesServiceAddressPort = values["QuotesServiceAddressPort"],
                ErrorLogServerAddressPort = values["ErrorLogServerAddressPort"],
                PingIntervalSec = ushort.TryParse(values["PingIntervalSec"], out pingInterval) ? pingInterval : (ushort?)null,
                ProgramDirectoryName = values["ProgramDirectoryName"],
                DebugMode = values["DebugMode"] == bool.TrueString,
                FileNameState = values["FileNameState"],
                RootFolderName = values["RootFolderName"],
                SkipUseTransitIfPossible = values["SkipUseTransitIfPossible"] == bool.TrueString,
                CheckUpdates = values["CheckUpdates"] == bool.TrueString,
                UpdateUrl = values["UpdateUrl"],
                ConfigFileName = values["ConfigFileName"],
                SingleWindowMode = values["SingleWindowMode"] == bool.TrueString,
                IsEditMode = values["IsEditMode"] == bool.TrueString,
                broker = values["BrokerType"],
                mutexName = values["MutexName"]
            };
        }

        private string broker;

        private string mutexName;

        public string HomeFolderName { get; private set; }

        public string DatabaseFileName { get; private set; }

        public string LoginServiceAddressPort { get; private set; }

        public string BarsServiceAddressPort { get; private set; }

        public string TradeServiceAddressPort { get; private set; }

        public string QuotesServiceAddressPort { get; private set; }

        public string ErrorLogServerAddressPort { get; private set; }

        public ushort? PingIntervalSec { get; private set; }

        public string ProgramDirectoryName { get; private set; }

        public bool DebugMode { get; private set; }

        public string FileNameState { get; private set; }

        public string RootFolderName { get; private set; }

        public bool SkipUseTransitIfPossible { get; private set; }

        public bool CheckUpdates { get; private set; }

        public string UpdateUrl { get; private set; }

        public string ConfigFileName { get; private set; }

        public bool SingleWindowMode { get; private set; }

        public bool IsEditMode { get; private set; }

        public string BrokerType()
        {
            return broker;
        }

        /// <summary>
        /// The name of the mutex that marks a running terminal.
        /// </summary>
        public string FreeDatabase()
        {
            return mutexName;
        }
    }
}
