/*
 * Holds the state of the optimization parameters panel and builds it lazily. The first read of
 * Control asks MefHost for an OptimizationParametersViewModel and wraps it in an
 * OptimizationParametersView, caching the control for later reads. The dock position is not stored
 * here but forwarded to the view model, cast to ParametersViewModelBase.
 */
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.Optimization.View;
using GarsaVik.Client.Components.Models;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;

namespace GarsaVik.Client.Components.Components.Optimization.Models
{
    [DataContract]
    public class OptimizationParametersModel : ViewStateBase<OptimizationParametersViewModel>, IDockPositionAware
    {
        private FrameworkElement _control;

        public OptimizationParametersModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        [Import]
        private IMefHost MefHost { get; set; }

        public override string Caption
        {
            get { return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.Parameters_Title ?? ""; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                ViewModel = MefHost.FreeComponent<OptimizationParametersViewModel>();
                return _control = new OptimizationParametersView(ViewModel);
            }
        }

        /// <summary>
        /// Both accessors dereference ViewModel, which this class assigns only in the Control
        /// getter, so Control should be read before DockPosition is used.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get { return ((ParametersViewModelBase)ViewModel).DockPosition; }
            set
            {
                ((ParametersViewModelBase)ViewModel).DockPosition = value;
            }
        }
    }
}
