/*
 * View whose constructor passes the data context to BaseWindowView, then runs one setup call
 * before loading its markup.
 */
using System.Windows;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Common.UI.Windows.Views.Interfaces;
using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для OrderInstallationView.xaml
    /// </summary>
    sealed partial class OrderInstallationView : BaseWindowView
    {
        /*-----------public-----------*/
        public OrderInstallationView(object dataContext) : base(dataContext)
        {
            // Runs before InitializeComponent, so it works on the view before the XAML elements
            // exist. PendingOrderInstallationView makes the same call.
            ComponentSettingsClientScope.FreeDatabase(this, ControlOptionsClientScope.FreeDatabase(19975));
            InitializeComponent();
        }
    }
}
