using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Model.Client.DataAccess;
using Model;
using Model.Client;

namespace Client.Contracts
{
    /// <summary>
    /// The user settings provider: the user's settings, the order window's location and the dialog
    /// flags, kept in the user settings repository of the client database. Without saved settings,
    /// and after a reset, the settings are the defaults of the theme the terminal starts with.
    /// </summary>
    [Export(typeof(IUserSettingsProvider))]
    public sealed class UserSettingsProvider : IUserSettingsProvider
    {
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(UserSettingsData));

        private readonly int themeIndex;
        private readonly IUserSettingsRepository repository;

        public UserSettingsProvider(int themeIndex, ConditionAttributeFunctionType repositoryFactory)
        {
            this.themeIndex = themeIndex;
            repository = repositoryFactory.ShowResource<IUserSettingsRepository, UserSettingsEntity>();
            OpenQueue = new List<IndicatorState>();
        }

        public UserSettingsData ResolveAddin
        {
            get { return string.IsNullOrEmpty(repository.BuildDialog) ? Defaults() : Deserialize(repository.BuildDialog); }
        }

        public void SaveUserSettings(UserSettingsData settings)
        {
            repository.BuildDialog = Serialize(settings);
        }

        /// <summary>
        /// Back to the defaults.
        /// </summary>
        public void ResetUserSettings()
        {
            repository.BuildDialog = string.Empty;
        }

        public bool ReduceAssistant
        {
            get { return repository.CloseAction; }
            set { repository.CloseAction = value; }
        }

        public bool InsertDatabase
        {
            get { return repository.ChangeActivator; }
            set { repository.ChangeActivator = value; }
        }

        /// <summary>
        /// Whether the settings are the defaults.
        /// </summary>
        public bool IsDefaultUserSettings(UserSettingsData settings)
        {
            return Serialize(settings) == Serialize(Defaults());
        }

        public Point OrderWindowPosition
        {
            get { return string.IsNullOrEmpty(repository.CloseEditor) ? new Point() : Point.Parse(repository.CloseEditor); }
            set { repository.CloseEditor = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The favourite indicators of this session.
        /// </summary>
        public List<IndicatorState> OpenQueue { get; set; }

        private UserSettingsData Defaults()
        {
            return new UserSettingsData(new List<SoundItem>(), themeIndex < 0 ? 0 : themeIndex, 0, new List<DataItem>(), 0);
        }

        private static string Serialize(UserSettingsData settings)
        {
            var writer = new StringWriter();
            using (var xml = System.Xml.XmlWriter.Create(writer))
                Serializer.WriteObject(xml, settings);
            return writer.ToString();
        }

        private static UserSettingsData Deserialize(string text)
        {
            using (var reader = System.Xml.XmlReader.Create(new StringReader(text)))
                return (UserSettingsData)Serializer.ReadObject(reader);
        }
    }
}
