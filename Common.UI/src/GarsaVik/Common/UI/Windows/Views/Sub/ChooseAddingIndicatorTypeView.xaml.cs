/*
 * Code-behind for a WPF user control whose layout and behaviour come entirely from its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Common.UI.Windows.Views.Sub
{
    /// <summary>
    /// ChooseAddingIndicatorTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class ChooseAddingIndicatorTypeView : UserControl
    {
        public ChooseAddingIndicatorTypeView()
        {
            // Builds the XAML-defined content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
