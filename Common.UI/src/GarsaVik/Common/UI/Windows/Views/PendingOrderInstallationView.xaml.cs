/*
 * View that passes its data context to BaseWindowView and, like OrderInstallationView, makes the
 * same ComponentSettingsClientScope call with the same value before InitializeComponent.
 */
using System.Windows;
using Common.UI;
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для PendingOrderInstallationView.xaml
    /// </summary>
    sealed partial class PendingOrderInstallationView : BaseWindowView
    {
        /*-----------public-----------*/
        public PendingOrderInstallationView(object dataContext) : base(dataContext)
        {
            ComponentSettingsClientScope.FreeDatabase(this, ControlOptionsClientScope.FreeDatabase(19975));
            InitializeComponent();
        }
    }
}
