/*
 * Contract for getting, saving and resetting UserSettingsData, with IsDefaultUserSettings to
 * compare settings against the defaults. It also exposes two settable flags, the order window
 * position and a settable list of IndicatorState.
 */
using System.Collections.Generic;
using GarsaVik.Client.Contracts.UserSetting.Model;
using GarsaVik.Model.Client.DataAccess;

namespace Client.Contracts {
    public interface IUserSettingsProvider {
        UserSettingsData ResolveAddin {
            get;
        }
        void SaveUserSettings(UserSettingsData settings);
        void ResetUserSettings();
        bool ReduceAssistant {
            get;
            set;
        }
        bool InsertDatabase {
            get;
            set;
        }
        bool IsDefaultUserSettings(UserSettingsData settings);
        System.Windows.Point OrderWindowPosition {
            get;
            set;
        }
        List<IndicatorState> OpenQueue {
            get;
            set;
        }
    }
}
