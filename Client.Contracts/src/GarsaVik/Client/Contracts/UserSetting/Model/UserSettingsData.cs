/*
 * Serializable snapshot of user preferences: sound items, style numbers for the main window and
 * two chart styles, and selected workspaces, all set once through the constructor. DataItem pairs
 * a name and a checked flag with display text looked up lazily from the localized resources.
 * SoundItem extends DataItem with a SoundsUser value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GarsaVik.Client.Contracts.Settings;
using GarsaVik.Common.UI.ResourcesLocalization;
using Client.Contracts;

namespace GarsaVik.Client.Contracts.UserSetting.Model
{
    [DataContract]
    public class UserSettingsData
    {
        private IList<SoundItem> _soundItems ;

        private int _mainStyleNumber ;
        private int _styleChartNumberClassic;
        private int _styleChartNumberWhite;

        private IList<DataItem> _workspacesSelected ;

        /// <summary>
        /// The lists are stored by reference as passed, so later changes the caller makes to them
        /// show through these properties.
        /// </summary>
        public UserSettingsData(IList<SoundItem> soundItems, int mainStyleNumber, int styleChartNumberClassic, IList<DataItem> workspacesSelected, int styleChartNumberWhite)
        {
            SoundItems = soundItems;
            MainStyleNumber = mainStyleNumber;
            StyleChartNumberClassic = styleChartNumberClassic;
            WorkspacesSelected = workspacesSelected;
            StyleChartNumberWhite = styleChartNumberWhite;
        }

        [DataMember]
        public IList<SoundItem> SoundItems
        {
            get { return _soundItems; }
            private set { _soundItems = value; }
        }

        [DataMember]
        public int MainStyleNumber
        {
            get { return _mainStyleNumber; }
            private set { _mainStyleNumber = value; }
        }

        [DataMember]
        public int StyleChartNumberClassic
        {
            get { return _styleChartNumberClassic; }
            private set { _styleChartNumberClassic = value; }
        }

        [DataMember]
        public int StyleChartNumberWhite
        {
            get { return _styleChartNumberWhite; }
            private set { _styleChartNumberWhite = value; }
        }

        [DataMember]
        public IList<DataItem> WorkspacesSelected
        {
            get { return _workspacesSelected; }
            private set { _workspacesSelected = value; }
        }
        /// <summary>
        /// Turns a name into display text by replacing every underscore with a space; for example,
        /// "Order_Filled" becomes "Order Filled". A name without underscores comes back unchanged.
        /// </summary>
        public static string SplitAddin(string name)
        {
                string nameResource = "";
            if(name.Contains("_"))
            {
                nameResource = name.Replace("_", " ");
            }else 
               nameResource = name;

            return nameResource;
        }
    }
    [DataContract]
    public class DataItem
    {
        private string _name;
        private bool _isChecked;
        private string _resourceName;

        /// <summary>
        /// A resourceName given here is used as the display text directly and skips the resource
        /// lookup.
        /// </summary>
        public DataItem(bool isChecked, string name, string resourceName = null)
        {
            IsChecked = isChecked;
            Name = name;
            _resourceName = resourceName;
        }

        /// <summary>
        /// Looks up the resource keyed by Name on first read and caches it; if the lookup yields
        /// null, nothing is cached and the next read looks it up again.
        /// </summary>
        public string ShowResource
        {
            get
            {
                if (_resourceName == null)
                {
                    _resourceName = Resources.ResourceManager.GetString(Name);
                }
                return _resourceName;
            }
        }

        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            private set { _isChecked = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }
    }
    [DataContract]
    public class SoundItem : DataItem
    {
        private SoundsUser _soundsUser;

        /// <summary>
        /// The base constructor is called without a resource name, so the display text of a sound
        /// item always comes from the resource lookup.
        /// </summary>
        public SoundItem(SoundsUser soundsUser, bool isChecked, string name) : base(isChecked, name)
        {
            SoundsUser = soundsUser;
        }

        [DataMember]
        public SoundsUser SoundsUser
        {
            get { return _soundsUser; }
            private set { _soundsUser = value; }
        }
    }

}
