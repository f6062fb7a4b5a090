/*
 * Code-behind for the section picker view: it hands the view model to the BaseWindowView base,
 * then loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Markup;


namespace GarsaVik.Client.Chart.UI.Dialogs.Theme
{
    public partial class SelectIndicatorSectionView : LayoutControls.Windows.BaseWindowView
    {
        public SelectIndicatorSectionView( object viewModel )
            : base( viewModel )
        {
            this.InitializeComponent();
        }
    }
}
