using System.Windows.Controls;
using Client.View;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Programming;
using Model;
using Model.Client;

namespace GarsaVik.Client.View.Programming
{
    /// <summary>
    /// The source editor of the programming workspace: the file being edited.
    /// </summary>
    public partial class ProgrammingView : UserControl
    {
        private readonly ProgrammingViewModel _viewModel;

        public ProgrammingView(ProgrammingViewModel viewModel, ISystemLog systemLog, IProgrammingViewOwner owner,
            IEventManager domainEventManager)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Opens the program's source file in the editor.
        /// </summary>
        public void OpenSourceFile(ProgramSourceFile file, bool isActive)
        {
            _viewModel.ProgrammingContext.OpenFileCommand.ExecuteIfCan(file, isActive);
        }
    }
}
