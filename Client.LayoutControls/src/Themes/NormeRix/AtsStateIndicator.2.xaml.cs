/*
 * Themed user control whose markup is loaded by InitializeComponent. It exposes one dependency
 * property, IconType, typed as the tree view item's icon enum, with no change callback, so nothing
 * in this code reacts when it changes.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.LayoutControls.Themes.NormeRix
{
    /// <summary>
    /// Interaction logic for AtsStateIndicator.xaml
    /// </summary>
    public partial class AtsStateIndicator : UserControl
    {
        public AtsStateIndicator()
        {
            InitializeComponent();
        }

        public Controls.ExtendedTreeView.BaseTreeViewItem.IconType IconType
        {
            get { return (Controls.ExtendedTreeView.BaseTreeViewItem.IconType) GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        /// <summary>
        /// Default is StrategyPlacedOnChart. Plain PropertyMetadata carries no layout or render
        /// flags, so changing the value does not by itself invalidate measure or render.
        /// </summary>
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register(
            "IconType",
            typeof (Controls.ExtendedTreeView.BaseTreeViewItem.IconType),
            typeof (AtsStateIndicator),
            new PropertyMetadata(Controls.ExtendedTreeView.BaseTreeViewItem.IconType.StrategyPlacedOnChart));
    }
}
