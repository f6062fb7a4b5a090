/*
 * A progress window for a running close-positions operation. The caller pushes totals, the current
 * symbol, progress, closed and failed counts, and retry and cancel callbacks into the view model
 * through write-only properties. It brackets the work with StartTimer and StopTimer. While
 * running, each dispatcher timer tick adds one second to the view model's ProcessingTime. Closing
 * the window also stops the timer. The explicit interface members forward to the same properties
 * and methods under other names.
 */
using System;
using System.Windows.Threading;
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ClosePositionsDialog : BaseDialog<ClosePositionsViewModel, ClosePositionsView>, IClosePositionsDialog
	{
		/// <summary>
		/// Each tick adds exactly one second to ProcessingTime, so the shown elapsed time matches
		/// the clock only if ticks come once a second.
		/// </summary>
		private readonly DispatcherTimer _timer;

		public int TotalCount
		{
			set
			{
				ViewModel.TotalPositionsCount = value;
			}
		}

		public int SelectedCount
		{
			set { ViewModel.Number = value; }
		}

		public string Symbol
		{
			set { ViewModel.Symbol = value; }
		}

		public double Progress
		{
			set { ViewModel.Progress = value; }
		}

		public int? ClosedCount
		{
			set { ViewModel.ClosedPositionsCount = value; }

		}

		public int? ErrorClose
		{
			set { ViewModel.ErrorPositionsCount = value; }
		}

		public Action RetryClosing
		{
			set { ViewModel.RetryAction = value; }
		}

		public Action CancelClosing
		{
			set { ViewModel.CancelAction = value; }
		}

		/// <summary>
		/// ProcessingTime is not reset, so a second run continues from the earlier total. Calling
		/// this twice without StopTimer subscribes the handler twice, and each tick then adds two
		/// seconds.
		/// </summary>
		public void StartTimer()
		{
			ViewModel.IsProcessing = true;
			ViewModel.WasCanceled = false;
			_timer.Tick += TimerOnTick;
			_timer.Start();
		}

		/// <summary>
		/// Calling this when the timer was never started removes no handler and stops an already
		/// stopped timer, so OnClosed can call it unconditionally.
		/// </summary>
		public void StopTimer()
		{
			_timer.Tick -= TimerOnTick;
			_timer.Stop();
			ViewModel.IsProcessing = false;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// This stops ticks from still updating the view model after the window has closed.
			StopTimer();
		}

		// ActionTableClientScope (IClosePositionsDialog): the names part 011 calls.
		double IClosePositionsDialog.CheckStream { set { Progress = value; } }
		/// <summary>
		/// Each member is a write-only alias, e.g. CopyControl sets TotalCount and LoadToolbar
		/// calls StartTimer.
		/// </summary>
		int IClosePositionsDialog.CopyControl { set { TotalCount = value; } }
		int IClosePositionsDialog.SaveStore { set { SelectedCount = value; } }
		string IClosePositionsDialog.CloneTreeNode { set { Symbol = value; } }
		int? IClosePositionsDialog.InsertEditor { set { ClosedCount = value; } }
		int? IClosePositionsDialog.ReduceBuilder { set { ErrorClose = value; } }
		Action IClosePositionsDialog.CleanSymbol { set { RetryClosing = value; } }
		Action IClosePositionsDialog.SplitDockingPane { set { CancelClosing = value; } }
		void IClosePositionsDialog.LoadToolbar() { StartTimer(); }
		void IClosePositionsDialog.ClearComponent() { StopTimer(); }

		private void TimerOnTick(object sender, EventArgs eventArgs)
		{
			// TimeSpan is immutable, so the sum is assigned back for the view model to publish.
			ViewModel.ProcessingTime = ViewModel.ProcessingTime.Add(TimeSpan.FromSeconds(1));
		}
	}
}
