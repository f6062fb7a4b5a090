/*
 * Holds the state of a modal dialog for choosing a trading account, a colour and which tabs to
 * open. The constructor selects the first account in sorted order and the first available colour,
 * and turns on all three tabs. SelectedTabs encodes the tab choices as a flag string, and two
 * mutually exclusive booleans pick between default and current tab settings.
 */
using GarsaVik.Client.Localization;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Trade;
using System.Collections.Generic;
using System.Linq;

namespace Common.UI
{
    internal sealed class SelectTradingPlatformVM : BaseModalWindowVM
    {
        private AppColor selectedColor;
        private AppColor[] avaibleColors;
        private Model.Client.UserTradeAccount selectedAccount;
        private double progressValue;
        private bool isProgressView;
        private bool isDefaultTabSettings;
        private bool isCurrentTabSettings = true;
        private bool isMarketSelected;
        private bool isReportsSelected;
        private bool isManagementSelected;
        private IEnumerable<Model.Client.UserTradeAccount> accounts;
        private int id;
        private bool isComboOpened;

        public SelectTradingPlatformVM(IEnumerable<Model.Client.UserTradeAccount> accounts, int id, AppColor[] avaibleColors)
        {
            // OrderByDescending is deferred, so Accounts re-runs the sort over the source each
            // time it is enumerated. The highest account category (Type) comes first and becomes the
            // selection.
            Accounts = accounts.OrderByDescending(a => a.Type);
            // First throws on an empty account sequence, so at least one account is required.
            SelectedAccount = Accounts.First();
            AvaibleColors = avaibleColors;
            Id = id;
            IsMarketSelected = true;
            IsReportsSelected = true;
            IsManagementSelected = true;
        }

        public IEnumerable<Model.Client.UserTradeAccount> Accounts
        {
            get { return accounts; }
            private set { accounts = value; }
        }
        public Model.Client.UserTradeAccount SelectedAccount
        {
            get { return selectedAccount; }
            set
            {
                if (value == selectedAccount)
                    return;

                selectedAccount = value;
                NotifyOfPropertyChange("267");
            }
        }
        public AppColor[] AvaibleColors
        {
            get { return avaibleColors; }
            set
            {
                avaibleColors = value;
                NotifyOfPropertyChange("280");
                // Assigning the colours always reselects the first one, which overwrites any
                // earlier choice; an empty array makes First throw.
                SelectedColor = avaibleColors.First();
            }
        }
        public AppColor SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (value == selectedColor)
                    return;
                selectedColor = value;
                NotifyOfPropertyChange("294");
            }
        }
        /// <summary>
        /// Three characters in the order market, reports, management, with 1 meaning selected.
        /// Example: market and management on with reports off gives "101".
        /// </summary>
        public string SelectedTabs
        {
            get
            {
                string m = IsMarketSelected ? "1" : "0";
                string r = IsReportsSelected ? "1" : "0";
                string t = IsManagementSelected ? "1" : "0";

                return m + r + t;
            }
        }
        /// <summary>
        /// These tab setters raise no notification, and neither does SelectedTabs when they change.
        /// </summary>
        public bool IsMarketSelected
        {
            get { return isMarketSelected; }
            set { isMarketSelected = value; }
        }
        public bool IsReportsSelected
        {
            get { return isReportsSelected; }
            set { isReportsSelected = value; }
        }
        public bool IsManagementSelected
        {
            get { return isManagementSelected; }
            set { isManagementSelected = value; }
        }

        public bool IsDefaultTabSettings
        {
            get { return isDefaultTabSettings; }
            set
            {
                // Setting true clears the other option, and that setter's false branch does not
                // call back, so the pair cannot recurse. Setting false leaves the other option
                // unchanged, so both can end up false.
                isDefaultTabSettings = value;
                if (isDefaultTabSettings)
                    IsCurrentTabSettings = false;
                NotifyOfPropertyChange("315");
            }
        }
        public bool IsCurrentTabSettings
        {
            // Starts true, so current settings are the initial choice.
            get { return isCurrentTabSettings; }
            set
            {
                isCurrentTabSettings = value;
                if (isCurrentTabSettings)
                    IsDefaultTabSettings = false;
                NotifyOfPropertyChange("334");
            }
        }
        public bool IsProgressView
        {
            get { return isProgressView; }
            set
            {
                isProgressView = value;
                NotifyOfPropertyChange("354");
            }
        }

        public int Id
        {
            get
            {
                return id;
            }
            // Set only by the constructor.
            private set
            {
                id = value;
            }
        }
        public bool IsComboOpened
        {
            get { return isComboOpened; }
            set
            {
                isComboOpened = value;
                NotifyOfPropertyChange("379");
            }
        }
        public double ProgressValue
        {
            get { return progressValue; }
            set
            {
                progressValue = value;
                NotifyOfPropertyChange("392");
            }
        }
    }
}
