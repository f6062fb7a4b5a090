/*
 * User control exposing one bindable IconType dependency property, taken from the tree view item
 * icon enumeration, for its markup to use.
 */
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;

namespace GarsaVik.Client.LayoutControls.Themes.NormeRix
{
    public partial class AtsStateIndicator : UserControl
    {
        public AtsStateIndicator()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Defaults to StrategyPlacedOnChart when no value is set or bound.
        /// </summary>
        public static readonly DependencyProperty IconTypeProperty =
            DependencyProperty.Register("IconType", typeof(BaseTreeViewItem.IconType), typeof(AtsStateIndicator), new FrameworkPropertyMetadata(BaseTreeViewItem.IconType.StrategyPlacedOnChart));

        public BaseTreeViewItem.IconType IconType
        {
            get { return (BaseTreeViewItem.IconType)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }
    }
}
