/*
 * Popup view that takes the given resolver as its DataContext, sets its Name from
 * AssistantManager.FreeDatabase and loads its XAML.
 */
using System.Windows.Controls;
using Client.Components;

namespace GarsaVik.Client.Components.Views.Popups
{
	public partial class TrailingStopView : UserControl
	{
		public TrailingStopView(object resolver)
		{
			DataContext = resolver;
			Name = AssistantManager.FreeDatabase(20057);
			InitializeComponent();
		}
	}
}
