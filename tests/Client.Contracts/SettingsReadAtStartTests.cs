using System.IO;
using Client.Contracts;
using Tests.Infrastructure;
using Xunit;

namespace Tests.ClientContracts
{
    /// <summary>The user's settings as the layout's save writes them and the host reads them at the start.</summary>
    public class SettingsReadAtStartTests
    {
        [Fact]
        public void SettingsThatTheLayoutSaveWritesAreReadAtTheNextStart()
        {
            var home = new LoopbackSettings(null) { HomeFolderName = Path.Combine(Path.GetTempPath(), "contracts-" + Path.GetRandomFileName()) };
            Directory.CreateDirectory(home.HomeFolderName);
            IClientSettingsProvider running = new XmlClientSettingsProvider(home);
            running.CurrentSettings.ImmediateExecutionSettings.Lot = 0.3m;
            running.CurrentSettings.ImmediateExecutionSettings.Deviation = 4;
            // LayoutStorage.ConnectBookmark saves them under no suffix.
            running.WriteSettingsFile(null);

            // The host reads them before it composes the collection (TerminalMefHost).
            IClientSettingsProvider started = new XmlClientSettingsProvider(home);
            started.SplitAddin();
            Assert.Equal(0.3m, started.CurrentSettings.ImmediateExecutionSettings.Lot);
            Assert.Equal(4, started.CurrentSettings.ImmediateExecutionSettings.Deviation);
        }
    }
}
