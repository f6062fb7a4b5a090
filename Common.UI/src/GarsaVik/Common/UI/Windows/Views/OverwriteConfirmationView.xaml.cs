/*
 * Code-behind for an overwrite confirmation window. The constructor passes itself and the data
 * context to ActivatorEventArgsFunctionType before loading its XAML.
 */
using Common.UI;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    ///     Interaction logic for OverwriteConfirmationView.xaml
    /// </summary>
    internal sealed partial class OverwriteConfirmationView
    {
        public OverwriteConfirmationView(object dataContext)
        {
            ActivatorEventArgsFunctionType.FreeDatabase(this, dataContext);
            InitializeComponent();
        }
    }
}
