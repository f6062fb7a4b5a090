/*
 * A warning confirmation shown before positions are closed, with a view model built from the
 * current and previous close filters. When the view model reports that positions can be closed,
 * the OK button offers closing and Cancel is enabled. Otherwise the only usable button is OK,
 * captioned as Cancel, and any attempt to close the window ends the dialog with a null result.
 * After closing, the content view is released.
 */
using System.ComponentModel;
using GarsaVik.Client.Localization;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Trade;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ClosePositionsConfirmationDialog : BaseDialog<ClosePositionsConfirmationViewModel, BaseInfoView>
	{
		public ClosePositionsConfirmationDialog(PositionCloseFilter closeFilter, PositionCloseFilter prevCloseFilter)
			: base(closeFilter, prevCloseFilter)
		{
			Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Warning;
			ViewModel.Content = new ClosePositionsConfirmationView(ViewModel);
			ViewModel.Type = MessageType.Warning;
			SetDesiredWidth(425);
			if (ViewModel.CanClose)
			{
				ViewModel.CancelBtnIsEnabled = true;
				ViewModel.OkBtnText = ResourcesLocalization.Resources.Dialogs_ClosePositionsConfirmation_Btn_ClosePositions;
			}
			else
			{
				// Nothing can be closed, so the OK button is relabelled Cancel and becomes the
				// only way out.
				ViewModel.CancelBtnIsEnabled = false;
				ViewModel.OkBtnText = ResourcesLocalization.Resources.Dialogs_Common_Btn_Cancel;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Whichever button or close action caused this, a dialog that could not close
			// positions reports null.
			if (!(ViewModel.CanClose))
			{
				CloseDialogWithResult(null);
			}
		}

		protected override void OnClosed(System.EventArgs e)
		{
			base.OnClosed(e);
			// Clearing Content after the base close drops the view, which was built around this
			// view model.
			ViewModel.Content = null;
		}
	}
}
