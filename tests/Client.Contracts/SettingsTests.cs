using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Client.Contracts;
using Tests.Infrastructure;
using GarsaVik.Client.Contracts.Settings.Models;
using Xunit;

namespace Tests.ClientContracts
{
    /// <summary>The user settings file of the terminal, read and written by XmlClientSettingsProvider.</summary>
    public class SettingsTests
    {
        /// <summary>Settings whose home folder is a fresh folder of the test, given as a full path.</summary>
        private static LoopbackSettings HomeSettings()
        {
            var settings = new LoopbackSettings(null) { HomeFolderName = Path.Combine(Path.GetTempPath(), "contracts-" + Path.GetRandomFileName()) };
            Directory.CreateDirectory(settings.HomeFolderName);
            return settings;
        }

        /// <summary>The position watch grid as the terminal's view model imports its settings.</summary>
        private sealed class PositionWatch
        {
            [Import(typeof(IPositionWatchSettings))]
            public IGridSortableSettings Settings { get; private set; }
        }

        private static PositionWatch Compose(IClientSettingsProvider options)
        {
            var watch = new PositionWatch();
            new CompositionContainer().ComposeParts(options.CurrentSettings, watch);
            return watch;
        }

        [Fact]
        public void SettingsAreSavedInTheHomeFolderAndReadBack()
        {
            var home = HomeSettings();
            IClientSettingsProvider options = new XmlClientSettingsProvider(home);
            IImmediateExecutionSettings execution = options.CurrentSettings.ImmediateExecutionSettings;
            execution.ClearSymbol = 2.5m;
            execution.FreeComponent = false;
            execution.SortProcess = 3;
            Compose(options).Settings.SortInfo = new GridSortInfo("Profit", ListSortDirection.Descending);
            options.WriteSettingsFile("main");

            Assert.True(File.Exists(Path.Combine(home.HomeFolderName, XmlClientSettingsProvider.SettingsFileName + "main.")));
            IClientSettingsProvider loaded = new XmlClientSettingsProvider(home);
            loaded.SplitAddin("main");
            IImmediateExecutionSettings read = loaded.CurrentSettings.ImmediateExecutionSettings;
            Assert.Equal(2.5m, read.ClearSymbol);
            Assert.False(read.FreeComponent);
            Assert.True(read.FreeDatabase);
            Assert.Equal(3, read.SortProcess);
            Assert.Equal(new GridSortInfo("Profit", ListSortDirection.Descending), Compose(loaded).Settings.SortInfo);
        }

        [Fact]
        public void MissingOrDamagedFileGivesDefaultsAndAMissingOneIsWritten()
        {
            var home = HomeSettings();
            string file = Path.Combine(home.HomeFolderName, XmlClientSettingsProvider.SettingsFileName + "new.");
            var options = new XmlClientSettingsProvider(home);
            options.SplitAddin("new");
            Assert.True(File.Exists(file));
            IImmediateExecutionSettings defaults = options.CurrentSettings.ImmediateExecutionSettings;
            Assert.Equal(-1, defaults.SortProcess);
            Assert.True(defaults.FreeComponent && defaults.FreeDatabase);
            Assert.Null(Compose(options).Settings.SortInfo);
            Assert.NotNull(options.CurrentSettings.WindowOrderManagementSettings);

            File.WriteAllText(file, "<not settings");
            options.CurrentSettings.ImmediateExecutionSettings.Deviation = 7;
            options.SplitAddin("new");
            Assert.Equal(-1, options.CurrentSettings.ImmediateExecutionSettings.Deviation);
        }

        [Fact]
        public void GridColumnChangedIsRaisedOnlyWhenTheSortChanges()
        {
            IGridSortableSettings settings = Compose(new XmlClientSettingsProvider(HomeSettings())).Settings;
            int raised = 0;
            settings.GridColumnChanged += (sender, e) => raised++;

            settings.SortInfo = new GridSortInfo("Symbol", ListSortDirection.Ascending);
            settings.SortInfo = new GridSortInfo("Symbol", ListSortDirection.Ascending);
            Assert.Equal(1, raised);
            settings.SortInfo = new GridSortInfo("Symbol", ListSortDirection.Descending);
            settings.SortInfo = null;
            settings.SortInfo = null;
            Assert.Equal(3, raised);
        }
    }
}
