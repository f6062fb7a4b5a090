/*
 * Toolbar view model for reports that tracks whether the account is logged in and connected and
 * lets the user pick a custom date range. Login, logout and connection-status domain events are
 * subscribed in the constructor and removed in OnDispose; together they drive HasConnection, which
 * can be true only while logged in. The date-range command first seeds CustomFrom and CustomTo
 * from server time, position history and the settings' state file, then opens a dialog, writes the
 * chosen range back clamped to the first money transfer, and switches the filter to a custom
 * period.
 */
using System;
using System.IO;
using System.Windows.Input;
using Client.ProgramSettings;
using Common.UI;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports
{
	using System.ComponentModel.Composition;

	[Export(typeof(IReportsToolBarVm))]
	public class ReportsToolBarVm : PositionPeriodFilterVm, IReportsToolBarVm
	{
		/// <summary>
		/// Starts true before any event arrives; the first connection event while logged out turns
		/// it false.
		/// </summary>
		private bool _hasConnection = true;
		private bool _isLooggedIn;
		private ICommand _refreshCommand;
		private readonly IProgramSettings _programSettings;

		public ReportsToolBarVm(IDomainEventManager domainEventManager, IProgramSettings programSettings, IServerTime serverTime, IClientHistoryPositionProcessor clientHistoryPositionProcessor, IClientTradeProcessor clientTradeProcessor) 
        : base(domainEventManager, serverTime, clientHistoryPositionProcessor, clientTradeProcessor)
		{
			_programSettings = programSettings;
			DomainEventManager.Subscribe<ConnectionStatusChanged>(OnConnectionStatusChanged);
			DomainEventManager.Subscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
			DomainEventManager.Subscribe<AccountLoggedOutEvent>(OnAccountLoggedOut);

			OpenDateRangeCommand = new DelegateCommand(OpenDateRangeCommandExecute);
		}

		public bool HasConnection
		{
			get
			{
				return _hasConnection;
			}

			set
			{
				// Combined with the login flag, so a connection event received while logged out
				// still yields false.
				_hasConnection = _isLooggedIn && value;
				OnPropertyChanged("HasConnection");
			}
		}

		public ICommand SaveCommand { get; set; }

		public ICommand OpenDateRangeCommand { get; private set; }

		public ICommand RefreshCommand
		{
			get
			{
				return _refreshCommand;
			}
			set
			{
				_refreshCommand = value;
				OnPropertyChanged("RefreshCommand");
			}
		}

		public string ReportSaveFolder { get; set; }

		private void OnConnectionStatusChanged(ConnectionStatusChanged e)
		{
			HasConnection = e.ConnectionStatus != ConnectionStatus.None;
		}

		private void OnAccountLoggedIn(AccountLoggedInEvent accountLoggedInEvent)
		{
			// The flag is set first so the AND in the HasConnection setter lets this true value
			// through.
			_isLooggedIn = true;
			HasConnection = true;
		}

		private void OnAccountLoggedOut(AccountLoggedOutEvent accountLoggedOutEvent)
		{
			_isLooggedIn = false;
			HasConnection = false;
		}

        private static bool IsStateMainFileExists(IProgramSettings programSettings)
        {
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The path is the roaming application data folder, then the program directory, then
            // the state file name; only the file's existence is checked.
            string programFolderPath = appDataFolder + @"\" + programSettings.ProgramDirectoryName;
            string stateFilePath = string.Format(@"{0}\{1}", programFolderPath, programSettings.FileNameState);

            return File.Exists(stateFilePath);
        }
        
        private void SetInitialCalendarDate()
        {
            // Seeds the range only while CustomFrom is unset; later openings start from the last
            // chosen range.
            if (CustomFrom != DateTime.MinValue)
                return;
            
            bool isStateFileExists = IsStateMainFileExists(_programSettings);
            // Uses the date of the last server tick, or the local clock with its time of day when
            // no tick has arrived yet.
            DateTime nowDateTime = (ServerTime.LastTickTime.Date != DateTime.MinValue) ? ServerTime.LastTickTime.Date : DateTime.Now;
            
            // With a tick date D, CustomTo becomes D at 23:59:59.
            CustomTo = nowDateTime.AddHours(23).AddMinutes(59).AddSeconds(59);
            
            
            if (isStateFileExists)
            {
                DateTime firstRealDateTime = ClientHistoryPositionProcessor.FirstMoneyTransferDateTime;

                // Only a first transfer after this fixed cutoff counts; otherwise the three-month
                // default at the end applies.
                if (firstRealDateTime > new DateTime(2001, 1, 1))
                {
                    // The range is limited to one year: with CustomTo on day D, a first transfer
                    // older than D minus one year starts the range at that limit instead.
                    DateTime topOfIntervalLimit = CustomTo.AddYears(-1).Date;

                    if (firstRealDateTime.Date < topOfIntervalLimit)
                    {
                        CustomFrom = topOfIntervalLimit;
                        return;
                    }

                    CustomFrom = firstRealDateTime;
                    return;
                }
            }

            CustomFrom = nowDateTime.Date.AddMonths(-3);
        }

        private void OpenDateRangeCommandExecute()
        {
            SetInitialCalendarDate();

            var rangeVm = DialogFactory.CreateSelectDateRange();
            rangeVm.BuildPartition = CustomFrom;
            rangeVm.InsertMenuItem = CustomTo;

            bool? dialogResult = rangeVm.ShowDialog();

            if (dialogResult == true)
            {
                // The start cannot precede the first money transfer: with that transfer on day 10
                // at 14:00 and day 5 chosen, CustomFrom becomes day 10 at 14:00.
                CustomFrom = (ClientHistoryPositionProcessor.FirstMoneyTransferDateTime > rangeVm.BuildPartition.Date) ? ClientHistoryPositionProcessor.FirstMoneyTransferDateTime : rangeVm.BuildPartition.Date;

                // If that start lies after the end of the chosen last day, for example when day 8
                // is chosen, the range collapses to the single instant CustomFrom.
                if (CustomFrom > rangeVm.InsertMenuItem.Date.AddHours(23).AddMinutes(59).AddSeconds(59))
                {
                    CustomTo = CustomFrom;
                }
                else
                {
                    CustomTo = rangeVm.InsertMenuItem.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                }

                SelectedDatePeriod = DatePeriod.Custom;
            }
        }
		
		protected override void OnDispose()
		{
			base.OnDispose();
			// Removes the same handlers the constructor registered, so the event manager stops
			// calling into a disposed instance.
			DomainEventManager.Unsubscribe<ConnectionStatusChanged>(OnConnectionStatusChanged);
			DomainEventManager.Unsubscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
			DomainEventManager.Unsubscribe<AccountLoggedOutEvent>(OnAccountLoggedOut);
		}
	}
}
