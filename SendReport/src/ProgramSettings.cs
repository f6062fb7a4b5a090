using System.Configuration;

namespace Client.ProgramSettings
{
    /// <summary>
    /// The terminal's program settings, as far as the sender reads them: the name of the folder
    /// under the user's application data that holds the terminal's cache and logs.
    /// </summary>
    public class ProgramSettings
    {
        public string ProgramDirectoryName { get; private set; }

        /// <summary>
        /// Reads the ProgramDirectoryName setting of the configuration file; without one, the
        /// terminal's name.
        /// </summary>
        public static ProgramSettings LoadSettings()
        {
            return new ProgramSettings
            {
                ProgramDirectoryName = ConfigurationManager.AppSettings["ProgramDirectoryName"] ?? "garsaVik Marketplace"
            };
        }
    }
}
