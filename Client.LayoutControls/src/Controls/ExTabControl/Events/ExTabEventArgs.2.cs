/*
 * Routed event data for tab-control events. It carries the affected tab, its index and whether a
 * close confirmation should be shown, and all three are fixed at construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl.Events
{
	public class ExTabEventArgs : RoutedEventArgs
	{
		#region Properties

		#region Index

		public int Index { get; private set; }

		#endregion

		#region Tab

		public ExTabItem Tab { get; private set; }

		#endregion

		#region ShowCloseMessageDialog

		public bool ShowCloseMessageDialog { get; private set; }

		#endregion

		#endregion

		#region Constructors

		public ExTabEventArgs(RoutedEvent routedEvent, object source, int index, ExTabItem tab, bool showCloseMessageDialog = true)
			: base(routedEvent, source)
		{
			Index = index;
			Tab = tab;
			// The parameter defaults to true, so a caller must pass false explicitly to suppress
			// the close dialog.
			ShowCloseMessageDialog = showCloseMessageDialog;
		}

		#endregion
	}
}
