/*
 * A dialog, titled with a localized string, that lets the user choose which positions and orders
 * to close. The caller reads three read-only flags, taken from the view model's checkbox state,
 * once the dialog has been answered.
 */
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ClosePositionsOptionsDialog : BaseDialog<ClosePositionsOptionsViewModel, ClosePositionsOptionsView>, IClosePositionsOptionsDialog
	{
		public ClosePositionsOptionsDialog()
		{
			Title = ResourcesLocalization.Resources.Dialogs_ClosePositionsOptions_Title;
		}

		/// <summary>
		/// This reports the view model's IsMarketProfitable choice, which stands apart from the
		/// unprofitable flag below.
		/// </summary>
		public bool IsMarketPositionsNeedClose
		{
			get { return ViewModel.IsMarketProfitable; }
		}

		public bool IsUnprofitableMarketPositionsNeedClose
		{
			get { return ViewModel.IsMarketUnprofitable; }
		}

		public bool IsPendingOrdersNeedClose
		{
			get { return ViewModel.IsPending; }
		}

		// PackageDictionaryClientScope (IClosePositionsOptionsDialog): the names part 011 calls.
		bool IClosePositionsOptionsDialog.UncheckPage { get { return IsMarketPositionsNeedClose; } }
		/// <summary>
		/// These are read-only aliases, e.g. BatchBuildSelection returns
		/// IsUnprofitableMarketPositionsNeedClose.
		/// </summary>
		bool IClosePositionsOptionsDialog.BatchBuildSelection { get { return IsUnprofitableMarketPositionsNeedClose; } }
		bool IClosePositionsOptionsDialog.DeleteOptions { get { return IsPendingOrdersNeedClose; } }
	}
}
