/*
 * WPF user control exposing a bindable bool HideFrame dependency property, false by default.
 */
using GarsaVik.Client.LayoutControls;
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.Chart.UI
{
    /// <summary>
    /// ViewMainToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class ViewMainToolBar : UserControl
    {
        public ViewMainToolBar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The wrapper below only forwards to GetValue/SetValue because XAML bindings and styles
        /// set the value directly and skip the property.
        /// </summary>
        public static readonly DependencyProperty HideFrameProperty =
           DependencyProperty.Register("HideFrame", typeof(bool), typeof(ViewMainToolBar),new PropertyMetadata(false));
        public bool HideFrame
        {
            get { return (bool)GetValue(HideFrameProperty); }
            set { SetValue(HideFrameProperty, value); }
        }
    }
}
