/*
 * A narrow, 250-unit dialog titled with the testing caption, showing a line of text above a
 * progress value. Both properties read and write the view model, and the explicit interface
 * members alias them as ChangeActivator and BuildDialog.
 */
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs.Interfaces
{
	internal sealed class DebugDialog : BaseDialog<DebugViewModel, DebugView>, IDebugDialog
	{
		public DebugDialog()
		{
			SetDesiredWidth(250);
			Title = AppCaptions.Testing;
		}

		public string TopText
		{
			get
			{
				return ViewModel.TopText;
			}
			set
			{
				ViewModel.TopText = value;
			}
		}

		public double ProgressValue
		{
			get
			{
				return ViewModel.ProgressValue;
			}
			set
			{
				ViewModel.ProgressValue = value;
			}
		}

		// ActivityInfoClientScope: the names part 011 calls.
		string global::Common.UI.ActivityInfoClientScope.ChangeActivator { get { return TopText; } set { TopText = value; } }
		double global::Common.UI.ActivityInfoClientScope.BuildDialog { get { return ProgressValue; } set { ProgressValue = value; } }
	}
}
