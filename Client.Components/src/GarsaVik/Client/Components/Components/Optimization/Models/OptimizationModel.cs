/*
 * Holds the state of the main optimization view and builds its control on first access. The
 * caption is passed to the constructor and also serves as Name. When Control is first read,
 * MefHost receives CreateOptimizationViewModel as a factory, and the resulting view model is
 * stored in ViewModel and wrapped in an OptimizationView.
 */
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.Optimization.ViewModels;
using GarsaVik.Client.Components.Components.Optimization.View;
using GarsaVik.Client.Components.Models;
using GarsaVik.Client.Contracts;
using Model;
using Model.Client;

namespace GarsaVik.Client.Components.Components.Optimization.Models
{
    [DataContract]
    sealed class OptimizationModel : ViewStateBase<OptimizationViewModel>
    {
        private FrameworkElement _control;

        public OptimizationModel(string caption)
            : base(global::Client.Components.AddinSettings.versionList)
        {
            Caption = caption;
        }

        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private IEventManager DomainEventManager { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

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

                // CreateOptimizationViewModel is passed as a factory for MefHost to call, and it reads two imported
                // properties. Both imports must be satisfied before Control is first read.
                ViewModel = MefHost.FreeComponent(CreateOptimizationViewModel);
                // The control is cached, so the view model is created only once per model instance
                // and later reads return the same view.
                return _control = new OptimizationView(ViewModel);
            }
        }

        protected override void OnDisposing()
        {
            base.OnDisposing();
        }

        /// <summary>
        /// Called through MefHost rather than directly, so the two imports are read only when the
        /// control is first built.
        /// </summary>
        private OptimizationViewModel CreateOptimizationViewModel()
        {
            return new OptimizationViewModel(ClientTradeProcessor, DomainEventManager);
        }
    }
}
