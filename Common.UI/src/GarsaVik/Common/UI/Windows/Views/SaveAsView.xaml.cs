using System.Windows;
using Common.UI;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    ///     Interaction logic for SaveAsView.xaml
    /// </summary>
    internal sealed partial class SaveAsView
    {
        /// <summary>
        /// Kept so the OK handler can call the view model.
        /// </summary>
        private readonly SaveAsViewModel viewModel;

        public SaveAsView(SaveAsViewModel viewModel)
            : base(viewModel)
        {
            this.viewModel = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// OK closes the window only when ConfirmSave returns true. Otherwise the dialog stays
        /// open.
        /// </summary>
        protected override void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.ConfirmSave())
                base.ButtonOkOnClick(sender, e);
        }
    }
}
