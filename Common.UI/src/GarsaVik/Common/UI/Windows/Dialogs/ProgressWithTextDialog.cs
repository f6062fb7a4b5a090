/*
 * A 490-unit-wide progress dialog with text in four corners, a footer, a progress value, an
 * optional OK button and a Cancel caption. Every property reads or writes the matching view model
 * property, so changes reach the view only through that view model. ShowTimer, like CancelBtnText,
 * can only be set.
 */
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ProgressWithTextDialog : BaseDialog<ProgressWithTextViewModel, ProgressWithTextView>, IProgressWithTextDialog
	{
		public ProgressWithTextDialog()
		{
			SetDesiredWidth(490);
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

		public string LeftTopText
		{
			get
			{
				return ViewModel.LeftTopText;
			}
			set
			{
				ViewModel.LeftTopText = value;
			}
		}

		public string RightTopText
		{
			get
			{
				return ViewModel.RightTopText;
			}
			set
			{
				ViewModel.RightTopText = value;
			}
		}

		public string LeftBottomText
		{
			get
			{
				return ViewModel.LeftBottomText;
			}
			set
			{
				ViewModel.LeftBottomText = value;
			}
		}

		public string RightBottomText
		{
			get
			{
				return ViewModel.RightBottomText;
			}
			set
			{
				ViewModel.RightBottomText = value;
			}
		}

		public string FooterText
		{
			get
			{
				return ViewModel.FooterText;
			}
			set
			{
				ViewModel.FooterText = value;
			}
		}

		/// <summary>
		/// The value is written straight to the view model's IsSmall, with no inversion or other
		/// mapping.
		/// </summary>
		public bool ShowTimer
		{
			set
			{
				ViewModel.IsSmall = value;
			}
		}

		public bool IsOkButtonVisible
		{
			get
			{
				return ViewModel.IsOkButtonVisible;
			}
			set
			{
				ViewModel.IsOkButtonVisible = value;
			}
		}

		/// <summary>
		/// The Cancel caption can only be set, because there is no getter.
		/// </summary>
		public string CancelBtnText
		{
			set
			{
				ViewModel.CancelBtnText = value;
			}
		}
	}
}
