/*
 * A dialog that asks the user to pick one entry from a list of (int, string, object) tuples, which
 * are passed to the base dialog to build the view model. Callers set button captions, call Open
 * with a title and message, and then read SelectedItem, which is the view model's current
 * selection. Open returns the base dialog's nullable result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
	internal sealed class ComboboxSelectionDialog : BaseDialog<ComboboxSelectionViewModel, ComboboxSelectionDialogView>, IComboboxSelectionDialog
	{
		public ComboboxSelectionDialog(List<Tuple<int, string, object>> itemsSource)
			: base(itemsSource)
		{
			SetDesiredWidth(450);
			// Width is fixed by SetDesiredWidth, so only the height follows the message and list
			// size.
			SizeToContent = SizeToContent.Height;
		}

		public string OkButtonText
		{
			get { return ViewModel.OkButtonText; }
			set { ViewModel.OkButtonText = value; }
		}

		public string CancelButtonText
		{
			get { return ViewModel.CancelButtonText; }
			set { ViewModel.CancelButtonText = value; }
		}

		public Tuple<int, string, object> SelectedItem
		{
			get { return ViewModel.SelectedItem; }
			set { ViewModel.SelectedItem = value; }
		}

		public bool? Open(string title, string msg)
		{
			Title = title;
			ViewModel.MessageText = msg;
			// Title and message must be set before the base Open, which shows the dialog with
			// them.
			bool? res = Open();
			return res;
		}

		#region OutlineProviderClientScope: the names its callers use
		/// <summary>
		/// Each member forwards to its public counterpart, e.g. OpenQueue calls Open(title, msg).
		/// </summary>
		Tuple<int, string, object> global::Common.UI.OutlineProviderClientScope.IncreaseQueue { get { return SelectedItem; } set { SelectedItem = value; } }
		string global::Common.UI.OutlineProviderClientScope.ListReference { get { return OkButtonText; } set { OkButtonText = value; } }
		string global::Common.UI.OutlineProviderClientScope.DisconnectFunction { get { return CancelButtonText; } set { CancelButtonText = value; } }
		bool? global::Common.UI.OutlineProviderClientScope.OpenQueue(string title, string msg) { return Open(title, msg); }
		#endregion
	}
}
