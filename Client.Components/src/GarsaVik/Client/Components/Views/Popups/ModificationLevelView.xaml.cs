/*
 * WPF code-behind whose layout comes entirely from its paired XAML.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.Components.Views.Popups
{
	public partial class ModificationLevelView : UserControl
	{
		public ModificationLevelView()
		{
			// Loads the XAML-declared content; omitting it leaves the control empty.
			this.InitializeComponent();
		}
	}
}
