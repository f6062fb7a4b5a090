/*
 * Popup view that shows the given resolver's data through its XAML.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.Components.Views.Popups
{
	public partial class WarningView : UserControl
	{
		public WarningView(object resolver)
		{
			DataContext = resolver;
			InitializeComponent();
		}
	}
}
