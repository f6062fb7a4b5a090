/*
 * Tracks the progress and outcome of one close operation for display, raising a PropertyChanged
 * event for each change. Setting the result counts also drives the dependent flags and the
 * singular or plural wording: a non-null closed count marks the row Completed, and a non-null
 * error count turns on ShowError. The retry and cancel commands are created lazily and forward to
 * actions supplied by the owner, so those actions must be set before the commands are used.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Common.UI.ResourcesLocalization;

namespace Common.UI
{
    internal sealed class ClosePositionsResultVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Number.
        /// </summary>
        private int position;
        private string symbol;
        private TimeSpan processingTime = TimeSpan.Zero;
        private double progress;
        private int? closedPositionsCount;
        private int? errorPositionsCount;
        private int totalPositionsCount;
        private bool completed;
        private bool showError;
        private bool isProcessing;
        private bool wasCanceled;

        private System.Windows.Input.ICommand cancelCommand;
        private System.Windows.Input.ICommand retryCommand;
        private Action cancelAction;
        private Action retryAction;

        public ClosePositionsResultVM()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Number
        {
            get { return position; }
            set
            {
                if (value == position)
                    return;

                position = value;
                OnPropertyChanged();
            }
        }
        public string Symbol
        {
            get { return symbol; }
            set
            {
                if (value == symbol)
                    return;

                symbol = value;
                OnPropertyChanged();
            }
        }
        public TimeSpan ProcessingTime
        {
            get { return processingTime; }
            set
            {
                if (processingTime == value)
                    return;

                processingTime = value;
                OnPropertyChanged();
            }
        }
        public double Progress
        {
            get { return progress; }
            set
            {
                if (progress == value)
                    return;

                progress = value;
                OnPropertyChanged();
            }
        }
        public int? ClosedPositionsCount
        {
            get { return closedPositionsCount; }
            set
            {
                if (value == closedPositionsCount)
                    return;

                closedPositionsCount = value;
                OnPropertyChanged();

                // Completed follows the closed count alone, so setting the count back to null
                // clears it again.
                Completed = closedPositionsCount.HasValue;
            }
        }
        public int? ErrorPositionsCount
        {
            get { return errorPositionsCount; }
            set
            {
                if (value == errorPositionsCount)
                    return;

                errorPositionsCount = value;
                OnPropertyChanged();
                // The error wording depends on this count, so bindings on it are refreshed as
                // well.
                OnPropertyChanged("ErrorPositionCase");

                // The error panel shows for any non-null error count, including zero.
                ShowError = errorPositionsCount.HasValue;
            }
        }
        public int TotalPositionsCount
        {
            get { return totalPositionsCount; }
            set
            {
                if (value == totalPositionsCount)
                    return;

                totalPositionsCount = value;
                OnPropertyChanged();
                // The total wording depends on this count, so bindings on it are refreshed as
                // well.
                OnPropertyChanged("TotalPositionCase");
            }
        }
        public string TotalPositionCase
        {
            get
            {
                // Plural only above one, so a total of 0 or 1 uses the singular form.
                return TotalPositionsCount > 1 ? Resources.Dialogs_ClosePositions_PositionCase_Plural : Resources.Dialogs_ClosePositions_PositionCase_Singular;
            }
        }
        public string ErrorPositionCase
        {
            get
            {
                // A null error count, or a count of 0 or 1, gives the singular form.
                return ErrorPositionsCount.HasValue && ErrorPositionsCount.Value > 1 ? Resources.Dialogs_ClosePositions_PositionCase_Plural : Resources.Dialogs_ClosePositions_PositionCase_Singular;
            }
        }
        public bool Completed
        {
            get { return completed; }
            set
            {
                if (value == completed)
                    return;

                completed = value;
                OnPropertyChanged();
            }
        }
        public bool ShowError
        {
            get { return showError; }
            set
            {
                if (value == showError)
                    return;

                showError = value;
                OnPropertyChanged();
            }
        }
        public bool IsProcessing
        {
            get { return isProcessing; }
            set
            {
                if (value == isProcessing)
                    return;

                isProcessing = value;
                OnPropertyChanged();
            }
        }
        public bool WasCanceled
        {
            get { return wasCanceled; }
            set
            {
                if (value == wasCanceled)
                    return;

                wasCanceled = value;
                OnPropertyChanged();
            }
        }
        public System.Windows.Input.ICommand RetryCommand
        {
            // Built on first access and reused afterwards, so every binding shares one command
            // instance.
            get { return retryCommand ?? (retryCommand = new SimpleCommand(OnRetry, null)); }
        }
        public System.Windows.Input.ICommand CancelCommand
        {
            get { return cancelCommand ?? (cancelCommand = new SimpleCommand(OnCancel, null)); }
        }

        /// <summary>
        /// Write-only from outside and read only by the command handlers; it may stay null, in
        /// which case the command does nothing.
        /// </summary>
        public Action RetryAction { private get { return retryAction; } set { retryAction = value; } }
        public Action CancelAction { private get { return cancelAction; } set { cancelAction = value; } }

        private void OnRetry()
        {
            if (RetryAction != null)
                RetryAction();
        }

        /// <summary>
        /// The canceled flag is set before the action runs, even when no action is assigned, and
        /// nothing in this class clears it again.
        /// </summary>
        private void OnCancel()
        {
            WasCanceled = true;
            if (CancelAction != null)
                CancelAction();
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first keeps a subscriber that detaches between the null check
            // and the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
