/*
 * Builds a dialog with a fixed header title and a ChooseAddingIndicatorTypeView as its body. The
 * chosen adding type is kept on the view model, not in this class. Callers read it back through
 * IndicatorType, or through the explicit interface member that forwards to it.
 */
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Common.UI.Windows.Views.Sub;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	/// <summary>
	/// Lets the user choose how an indicator is added.
	/// </summary>
	internal sealed class ChooseAddingIndicatorTypeDialog : BaseDialog<ChooseAddingIndicatorTypeViewModel, BaseInfoView>, IChooseAddingIndicatorTypeDialog
	{
		public ChooseAddingIndicatorTypeDialog()
		{
			Title = ResourcesLocalization.Resources.Dialogs_ChooseAddingIndicatorTypeDialog_Header;
			ViewModel.Content = new ChooseAddingIndicatorTypeView();
		}

		/// <summary>
		/// Passes straight through to the view model's AddingType.
		/// </summary>
		public ChooseAddingIndicatorType IndicatorType
		{
			get
			{
				return ViewModel.AddingType;
			}
			set
			{
				ViewModel.AddingType = value;
			}
		}

		#region DialogProviderClientScope: the names its callers use
		/// <summary>
		/// A read-only forward to IndicatorType. Callers using this interface can read the choice
		/// but cannot preset it.
		/// </summary>
		ChooseAddingIndicatorType global::Common.UI.DialogProviderClientScope.IncreaseXmlFile { get { return IndicatorType; } }
		#endregion
	}
}
