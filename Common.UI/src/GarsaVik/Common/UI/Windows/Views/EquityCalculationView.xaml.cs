/*
 * Window view whose constructor hands its data context to BaseWindowView and then loads its markup
 * with InitializeComponent.
 */
using GarsaVik.Client.LayoutControls.Windows;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для EquityCalculationView.xaml
    /// </summary>
    sealed partial class EquityCalculationView : BaseWindowView
    {
        /*-----------public-----------*/
        public EquityCalculationView(object dataContext) : base(dataContext)
        {
            InitializeComponent();
        }
    }
}
