/*
 * Keeps a small set of client preferences (device name, skin theme, culture and a flag) in an XML
 * file under the user's application-data folder, and exposes them through
 * IInstallerSettingsManager. The constructor builds the file path and gets a settings repository
 * from the service locator. It then deserializes any saved file into a second, bare instance and
 * copies its values over, or falls back to defaults. The imported exit subscription makes
 * HandleEvent run at application exit, which writes the current values back. Load and save share
 * one static XmlSerializer built for this type.
 */
#region Using

using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Xml.Serialization;
using Common.Tools;
using Client.Contracts;
using Client.ProgramSettings;
using Client.UIX;
using Model;
using Model.Client;
using NLog;

#endregion

namespace GarsaVik.Client.UIX.ClientSettings
{

    #region Implements
    [Export(typeof(IInstallerSettingsManager))]
    [XmlRoot("InstallerSettingsManager")]
    [Serializable]
    public sealed class InstallerSettingsManager : IInstallerSettingsManager, IEventHandler<ApplicationExitInfo>
    {
        #region Field

        public const string versionList = "ClientSettings.xml";

        private static readonly Logger ClientLog = BookmarkSiteTreeNodeEditor.FreeDatabase();
        private readonly IUserSettingsRepository _settingRepository;
        /// <summary>
        /// Static, so every instance and both static load and save methods use the same serializer.
        /// </summary>
        private static XmlSerializer _serializer = AddinOptionsTreeNodeEditor.FreeDatabase(ReferenceInvokerTreeNodeEditor.FreeDatabase(typeof(InstallerSettingsManager).TypeHandle));
        private string _pathToClientSettings;      

        #endregion

        private ISubscription<ApplicationExitInfo> _exitSubscription;

        #region Constructor

        public InstallerSettingsManager(IProgramSettings programSettings, ConditionAttributeFunctionType serviceLocator)
        {         
            // The settings folder combines the application-data folder, a table string and a value
            // read from the program settings.
            var settingsDirectory = CommandLayoutTreeNodeEditor.FreeDatabase(GroupAttributeTreeNodeEditor.FreeDatabase(Environment.SpecialFolder.ApplicationData), MemoryTreeTreeNodeEditor.FreeDatabase(139), AssistantSetTreeNodeEditor.FreeDatabase(programSettings));
            _pathToClientSettings = ControlOptionsTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(142), settingsDirectory, MemoryTreeTreeNodeEditor.FreeDatabase(157));
            _settingRepository = serviceLocator.ShowResource<IUserSettingsRepository, UserSettingsEntity>();
            // The path must be set before ApplySettings, because the default branch may write a
            // fresh file to it.
            ApplySettings(LoadSettings(_pathToClientSettings));
        }
        /// <summary>
        /// Instances made here have no repository and no path. LoadSettings fills one, and only its
        /// serialized properties are read from it.
        /// </summary>
        private InstallerSettingsManager()
        {
            //DONT DELETE CONSTRUCTOR! MEF NEED IT!!!
        }
        #endregion


        #region In Use

        #region Property

        public string PathToSettings
        {
            get
            {
                return _pathToClientSettings;
            }
        }

        /// <summary>
        ///     Gets or sets the device name.
        /// </summary>
        /// <value>
        ///     The device name.
        /// </value>
        [XmlElement("DeviceName")]
        public string DeviceName
        {
            get; 
            set;
        }

        /// <summary>
        ///     Gets or sets the UpgradeXML state.
        /// </summary>
        /// <value>
        ///     The UpgradeXML state.
        /// </value>
        [XmlElement("UpgradeXMLState")]
        public bool UpgradeXMLState
        {
            get; 
            set;
        }

        /// <summary>
        ///     Gets or sets the Name Skin Theme .
        /// </summary>
        /// <value>
        ///     Name Skin Theme
        /// </value>
        [XmlElement("NameSkinTheme")]
        public string NameSkinTheme
        {
            get; 
            set;
        }

        /// <summary>
        ///     Gets or sets the UpgradeXML.
        /// </summary>
        /// <value>
        ///     The UpgradeXML.
        /// </value>
        [XmlIgnore]
        public bool UpgradeXML
        {
            // Ignored by the serializer: this value lives in the repository, not in the XML file.
            get { return _settingRepository.ExtractProcess; }
            set { _settingRepository.ExtractProcess = value; }
        }

        #endregion

        #region Methods

        #region ChangeResource

        /// <summary>
        /// Writes any IInstallerSettingsManager with the serializer built for this class, and
        /// FileMode.Create replaces an existing file. Only IOException is caught and logged; other
        /// failures reach the caller.
        /// </summary>
        internal static void ReplaceView(IInstallerSettingsManager settings, string path)
        {
            try
            {
                using (Stream stream = XmlFileDictionaryTreeNodeEditor.FreeDatabase(path, FileMode.Create))
                {
                    SymbolProviderTreeNodeEditor.FreeDatabase(_serializer, stream, settings);
                    XmlFileOptionsTreeNodeEditor.FreeDatabase(stream);
                }
            }
            catch (IOException exception)
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(ClientLog, MenuManagerTreeNodeEditor.FreeDatabase(exception));
            }
        }


        /// <summary>
        /// Returns null when the file is missing, or when opening or deserializing it throws; every
        /// such exception is caught and logged.
        /// </summary>
        private static InstallerSettingsManager LoadSettings(string path)
        {
            InstallerSettingsManager clientSettingsSerializable = null;
            if (BookmarkTypeTreeNodeEditor.FreeDatabase(path))
            {
                TemplateTokenTreeNodeEditor.FreeDatabase(ClientLog, MemoryTreeTreeNodeEditor.FreeDatabase(1));

                try
                {
                    using (Stream stream = XmlFileDictionaryTreeNodeEditor.FreeDatabase(path, FileMode.Open))
                    {
                        clientSettingsSerializable = (InstallerSettingsManager)TemplateSiteTreeNodeEditor.FreeDatabase(_serializer, stream);
                    }
                }
                catch (Exception ex)
                {
                    PackageSerializerTreeNodeEditor.FreeDatabase(ClientLog, MemoryTreeTreeNodeEditor.FreeDatabase(36), ex);
                }
            }
            return clientSettingsSerializable;
        }


        #endregion

        #region Helpers

        /// <summary>
        /// A null argument means nothing usable was loaded, so the culture, device name and theme
        /// come from defaults.
        /// </summary>
        private void ApplySettings(IInstallerSettingsManager settings)
        {
            if (settings != null)
            {
                DeviceName = settings.DeviceName;
                NameSkinTheme = settings.NameSkinTheme;
                UpgradeXMLState = settings.UpgradeXMLState;
                CultureName = settings.CultureName;
            }
            else
            {
                CultureName = EditorHelperTreeNodeEditor.FreeDatabase(XmlFileSettingsTreeNodeEditor.FreeDatabase());
                DeviceName = SolutionLayoutTreeNodeEditor.FreeDatabase(ConnectionInfoTreeNodeEditor.FreeDatabase());
                // The same default theme name that GetThemeIndex maps to 0.
                NameSkinTheme = MemoryTreeTreeNodeEditor.FreeDatabase(117);

                // The default file is written only when none exists, so an unreadable existing
                // file stays as it is until the exit save replaces it.
                if (!BookmarkTypeTreeNodeEditor.FreeDatabase(_pathToClientSettings))
                    ReplaceView(this, _pathToClientSettings);
            }
        }

        #endregion

        #region BackupData

        /// <summary>
        /// At application exit, saves whatever values this instance holds, replacing the file on
        /// disk.
        /// </summary>
        public void HandleEvent(ApplicationExitInfo command)
        {
            ReplaceView(this, _pathToClientSettings);
        }

        #endregion
        #endregion

        #region CultureAutoSelection

        [Import]
        private ISubscription<ApplicationExitInfo> ExitSubscription
        {
            // Write-only import: the setter passes this handler, the imported subscription and the
            // backing field by reference to the subscription helper.
            set
            {
                EventSubscriptions.ClearSymbol<ApplicationExitInfo>(this, value, ref _exitSubscription);
            }
        }

        /// <summary>
        /// Gets or sets the name of the culture.
        /// </summary>
        /// <value>
        /// The name of the culture.
        /// </value>
        [XmlElement("CultureName")]
        public string CultureName { get; set; }

        #endregion

        #region [Auto-Forms]

        /// <summary>
        /// Maps the stored theme name to a position: the second table name gives 1, and any name
        /// matching neither gives -1.
        /// </summary>
        public int GetThemeIndex()
        {

            if (ActionTokenTreeNodeEditor.FreeDatabase(NameSkinTheme, MemoryTreeTreeNodeEditor.FreeDatabase(117)))
                return 0;

            if (ActionTokenTreeNodeEditor.FreeDatabase(NameSkinTheme, MemoryTreeTreeNodeEditor.FreeDatabase(128)))
                return 1;

            return -1;
        }
        #endregion

        #endregion

    }
    #endregion
}
