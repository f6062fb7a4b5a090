using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The user's settings, kept as name/value rows of the client database.
    /// </summary>
    public interface IUserSettingsRepository : MethodOptionsFunctionType<UserSettingsEntity>, PageResolverFunctionType<UserSettingsEntity>
    {
        bool ExtractProcess { get; set; }

        bool UnregisterActivator { get; set; }

        /// <summary>
        /// The folder that reports are saved to.
        /// </summary>
        string ListTextFile { get; set; }

        /// <summary>
        /// The user settings (serialized), the order window's location, and whether the default and
        /// the save dialogs are shown.
        /// </summary>
        string BuildDialog { get; set; }

        string CloseEditor { get; set; }

        bool CloseAction { get; set; }

        bool ChangeActivator { get; set; }

        bool ListComponent(Guid id);

        Task DeployClient(Guid id);
    }
}
