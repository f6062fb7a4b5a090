/*
 * WPF code-behind for a user control whose whole layout and behaviour come from its XAML.
 */
using System.Windows.Controls;

namespace GarsaVik.Client.UIX.SettingsTab.AdditionalTab
{
    /// <summary>
    /// Interaktionslogik für AdditionalTabView.xaml
    /// </summary>
    public partial class AdditionalTabView : UserControl
    {
        public AdditionalTabView()
        {
            // Builds the controls declared in XAML, so named elements are null until this call
            // runs.
            InitializeComponent();
        }
    }
}
