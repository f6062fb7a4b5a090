/*
 * Contract that writes a named settings file and exposes the current ClientSettingsCollection.
 * SplitAddin's name may be left out, which passes null.
 */
using GarsaVik.Client.Contracts.Settings;

namespace Client.Contracts {
    public interface IClientSettingsProvider {
        void WriteSettingsFile(string name);
        void SplitAddin(string name = null);
        ClientSettingsCollection CurrentSettings {
            get;
        }
    }
}
