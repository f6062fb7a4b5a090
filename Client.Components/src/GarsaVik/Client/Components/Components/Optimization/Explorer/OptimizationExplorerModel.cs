using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Programming;
using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Model;
using Model.Client;

namespace GarsaVik.Client.Components.Components.Optimization.Explorer
{
    /// <summary>
    /// The explorer pane of the optimization workspace: the trade systems to optimize. The name of
    /// the selected one is saved with the workspace.
    /// </summary>
    [DataContract]
    public class OptimizationExplorerModel : ViewStateBase<OptimizationExplorerViewModel>, IDockPositionAware
    {
        private FrameworkElement _control;
        private ViewDockPosition _dockPosition;

        [DataMember]
        private string _selectedItemHeader;

        public OptimizationExplorerModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private IEventManager DomainEventManager { get; set; }

        [Import]
        private ISystemLog SystemLog { get; set; }

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }

        public override string Caption
        {
            get { return Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
                ViewModel = new OptimizationExplorerViewModel(DomainEventManager, _selectedItemHeader, SystemLog, InstrumentsProcessor);
                ViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == "SelectedFileTreeView" && ViewModel.SelectedFileTreeView != null)
                        _selectedItemHeader = (string)ViewModel.SelectedFileTreeView.Header;
                };
                MefHost.ShowResource(ViewModel);
                return _control = new FileExplorerView(ViewModel);
            }
        }

        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                _dockPosition = value;
                ViewModel.DockPosition = value;
            }
        }
    }
}
