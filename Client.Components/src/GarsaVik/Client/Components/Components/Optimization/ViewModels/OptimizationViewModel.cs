/*
 * Backs the optimization results view by holding the imported optimization context and offering an
 * info command. The command opens a dialog that summarises the optimization period, durations and
 * pass counts. While the dialog is open it is kept in a field, so an OptimizationStatus change on
 * the context rebuilds its message. Closing the dialog unhooks that handler and clears the field.
 * GetInfoMessage reads the context on every call, so the context must be set before the command
 * runs.
 */
using System.ComponentModel;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Optimization;
using System.ComponentModel.Composition;
using System;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Common.UI.ResourcesLocalization;
using System.Windows;

namespace GarsaVik.Client.Components.Components.Optimization.ViewModels
{
    public class OptimizationViewModel : ViewModelBase<IClientTradeModel>
    {
        private Visibility _coefficientOfTrustColumnVisibility;
        private OptimizationResultData _selectedItem;
        private IOptimizationContext _optimizationContext;

        /// <summary>
        /// The base model is the trade processor's Current value at construction time, and the info
        /// command can always execute.
        /// </summary>
        public OptimizationViewModel(IClientTradeProcessor clientTradeProcessor, IDomainEventManager domainEventManager)
            : base(clientTradeProcessor.Current, domainEventManager)
        {
            ShowInfoCommand = new WindowCommand(ShowInfoExecute, () => true);
        }

        [Import]
        public IOptimizationContext OptimizationContext
		{
			get
			{
				return _optimizationContext;
			}
			set
			{
                // Detaches from the previous context so it no longer refreshes this view model
                // after being replaced.
                if (_optimizationContext != null)
                {
                    _optimizationContext.PropertyChanged -= OptimizationContextOnPropertyChanged;
                }
                
				_optimizationContext = value;
              
                // The new value must not be null, since the handler is attached to it
                // unconditionally.
                _optimizationContext.PropertyChanged += OptimizationContextOnPropertyChanged;
			}
        }

        private void OptimizationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only status changes matter, and only while a dialog is open; any other event is
            // ignored.
            if (e.PropertyName == "OptimizationStatus")
            {
                if (_infoDialog != null)
                {
                    _infoDialog.Message = GetInfoMessage();
                }
            }
        }

        public ICommand ShowInfoCommand { get; set; }

        public Visibility CoefficientOfTrustColumnVisibility
        {
            get { return _coefficientOfTrustColumnVisibility; }
            set
            {
                _coefficientOfTrustColumnVisibility = value;
                OnPropertyChanged("CoefficientOfTrustColumnVisibility");
            }
        }

        private void ShowInfoExecute()
        {
            string message = GetInfoMessage();

            // Kept in a field so status changes can update the message while the dialog exists.
            _infoDialog = new WindowInfoManager(GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Info, message, MessageType.Information);

            _infoDialog.Closed += OnInfoDialog_Closed;
            _infoDialog.ShowDialog();
        }

        private string GetInfoMessage()
        {
            TimeSpan durationFrom, durationTo;
            // This stays 0 unless the status is Started or Stopped.
            uint iterationCount = 0;
            // The total comes from the context whatever the status, so it appears even when
            // iterationCount stays 0.
            int totalIterationCount = OptimizationContext.GetTotalIterationCount();

            if (OptimizationContext.ActualOptimizationEnvironment != null)
            {
                // Started fills both durations and the iteration count; Stopped fills the count
                // and durationTo but leaves durationFrom at zero; Idle or any other status gives
                // zero durations.
                switch (OptimizationContext.ActualOptimizationEnvironment.Status)
                {
                    case ExecutionStatus.Idle:
                            durationFrom = new TimeSpan();
                            durationTo = new TimeSpan();
                        break;
                    case ExecutionStatus.Started:
                        durationFrom = new TimeSpan(0, 12, 43);
                        iterationCount = OptimizationContext.ActualOptimizationEnvironment.IterationCount;
                        durationTo = new TimeSpan(1, 56, 57);
                        break;
                    case ExecutionStatus.Stopped:
                        durationFrom = new TimeSpan();
                        iterationCount = OptimizationContext.ActualOptimizationEnvironment.IterationCount;
                        durationTo = new TimeSpan(1, 56, 57);
                        break;
                    default:
                        durationFrom = new TimeSpan();
                        durationTo = new TimeSpan();
                        break;
                }
            }
            else
            {
                // With no actual environment, both durations are zero and the pass count reads 0
                // of the total.
                durationFrom = new TimeSpan();
                durationTo = new TimeSpan();
            }

            var periodMessage = string.Format(GarsaVik.Client.Components.ResourcesLocalization.Resources.OptimizationPeriodMessage, OptimizationContext.DateFrom,
                OptimizationContext.DateTo);

            var durationMessage = string.Format(GarsaVik.Client.Components.ResourcesLocalization.Resources.OptimizationDurationMessage,
               durationFrom, durationTo);

            var passesCountMessage = string.Format(GarsaVik.Client.Components.ResourcesLocalization.Resources.OptimizationPassesCountMessage,
                iterationCount, totalIterationCount);

            // Joins three lines, with a newline after the period line and after the duration line;
            // for example, a Stopped run with 40 of 100 passes ends with the passes message
            // formatted from 40 and 100.
            string message = string.Format("{0}{1}{2}{1}{3}", periodMessage, System.Environment.NewLine, durationMessage, passesCountMessage);

            return message;
        }

        private WindowInfoManager _infoDialog;

        private void OnInfoDialog_Closed(object sender, EventArgs e)
        {
            // Unhooks the handler and drops the dialog so later status changes don't write to a
            // closed dialog.
            _infoDialog.Closed -= OnInfoDialog_Closed;
            _infoDialog = null;
        }
    }
}
