/*
 * Exposes the programming errors view as a view state whose caption comes from a localized
 * resource. MEF sets the imported host, and the first read of Control gets the errors view model
 * from that host, wraps it in a ProgrammingErrorsView and caches the element for every later read.
 */
namespace GarsaVik.Client.Components.Models.Programming
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Runtime.Serialization;

    using Contracts;
    using ViewModel;
    using GarsaVik.Client.ViewModel.Programming;
    using GarsaVik.Client.View.Programming;
    using GarsaVik.Client.ViewModel.ResourcesLocalization;
    using IMefHost = global::Client.Contracts.IMefHost;
    using MefHostExtensions = global::Client.Contracts.MefHostExtensions;

    [DataContract]
    public class ModelProgrammingErrors : ViewStateBase<ProgrammingErrorsViewModel>
    {
        /// <summary>
        /// Cached view element; it stays null until Control is first read.
        /// </summary>
        private System.Windows.FrameworkElement _control;

        private IMefHost _mefHost;

        public ModelProgrammingErrors() : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        [Import]
        private IMefHost MefHost
        {
            get
            {
                return _mefHost;
            }

            set
            {
                _mefHost = value;
            }
        }

        public override string Caption
        {
            get { return Resources.ProgrammingErrorsFactory_ProgrammingErrorView; }
        }

        public override string Name
        {
            get
            {
                return this.Caption;
            }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                // Unlike the other models, no factory delegate is passed here, so the host alone
                // supplies the view model.
                base.ViewModel = MefHostExtensions.FreeComponent<ProgrammingErrorsViewModel>(MefHost);

                return this._control = new ProgrammingErrorsView(base.ViewModel);
            }
        }
    }
}
