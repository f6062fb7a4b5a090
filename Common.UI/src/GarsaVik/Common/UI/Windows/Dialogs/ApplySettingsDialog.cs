/*
 * A dialog that asks the user to apply settings now with a restart or later, showing a wrapped,
 * scrollable body message. Most properties forward straight to the view model, but the message
 * text lives in a TextBlock that the constructor nests inside a StackPanel and ScrollBox and hands
 * to the view model as its content. Before the dialog is shown, PrepareToShow fills in a localized
 * title from the message type, but only when the caller left Title null.
 */
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ApplySettingsDialog : BaseDialog<ApplySettingsViewModel, ApplySettingsView>, IApplySettingsDialog
	{
		/// <summary>
		/// The "DialogBodyText" style is looked up from application resources when the dialog is
		/// built, so Application.Current must exist and FindResource throws if the key is missing.
		/// </summary>
		private readonly TextBlock _tb = new TextBlock { TextWrapping = TextWrapping.Wrap, Style = (Style)Application.Current.FindResource("DialogBodyText") };


		public ApplySettingsDialog()
		{
			// Horizontal scrolling is disabled so the text block is bound to the dialog width and
			// wraps; long messages scroll vertically instead.
			var scrollBox = new ScrollBox { HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled };
			var stackPanel = new StackPanel { Children = { _tb } };
			scrollBox.Content = stackPanel;
			ViewModel.Content = scrollBox;
		}

		public bool IsRestartNow
		{
			get
			{
				return ViewModel.IsRestartNow;
			}
			set
			{
				ViewModel.IsRestartNow = value;
			}
		}

		/// <summary>
		/// Unlike the other properties, the message is stored only in the text block, not in the
		/// view model.
		/// </summary>
		public string Message
		{
			get
			{
				return _tb.Text;
			}
			set
			{
				_tb.Text = value;
			}
		}

		public MessageType Type
		{
			get
			{
				return ViewModel.Type;
			}
			set
			{
				ViewModel.Type = value;
			}
		}

		public string LaterButtonText
		{
			get
			{
				return ViewModel.LaterBtnText;
			}
			set
			{
				ViewModel.LaterBtnText = value;
			}
		}

		public string RestartButtonText
		{
			get
			{
				return ViewModel.RestartBtnText;
			}
			set
			{
				ViewModel.RestartBtnText = value;
			}
		}

		protected override bool PrepareToShow()
		{
			// A title set by the caller, even an empty one, is kept; any type outside these four
			// cases leaves Title null.
			if (Title == null)
			{
				switch (Type)
				{
					case MessageType.Critical:
						Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Critical;
						break;
					case MessageType.Error:
						Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Error;
						break;
					case MessageType.Info:
						Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Info;
						break;
					case MessageType.Warning:
						Title = ResourcesLocalization.Resources.Dialogs_Common_Title_Warning;
						break;
				}
			}
			return base.PrepareToShow();
		}

		#region MenuItemDesignerClientScope: the names its callers use
		/// <summary>
		/// Each explicit member reads and writes the matching public property, e.g. CheckDisk is
		/// Message and ReplaceView is IsRestartNow.
		/// </summary>
		string global::Common.UI.MenuItemDesignerClientScope.CheckDisk { get { return Message; } set { Message = value; } }
		MessageType global::Common.UI.MenuItemDesignerClientScope.CheckFile { get { return Type; } set { Type = value; } }
		string global::Common.UI.MenuItemDesignerClientScope.CheckQueue { get { return LaterButtonText; } set { LaterButtonText = value; } }
		string global::Common.UI.MenuItemDesignerClientScope.EditActivity { get { return RestartButtonText; } set { RestartButtonText = value; } }
		bool global::Common.UI.MenuItemDesignerClientScope.ReplaceView { get { return IsRestartNow; } set { IsRestartNow = value; } }
		#endregion
	}
}
