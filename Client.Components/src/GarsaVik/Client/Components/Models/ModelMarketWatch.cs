/*
 * Builds the market watch panel. When the base model asks for its view and view model, it first
 * pushes the saved light flag to the base, then builds a MarketWatchViewModel from base-class
 * services and MEF-imported ones, and wraps it in a MarketWatchView. The light flag is a data
 * member, so it is stored with the model. OnIsLightChanged keeps the flag current, so the next
 * creation starts with the last value. The imported properties stay null until MEF composition
 * fills them, so composition has to happen before CreateViewAndViewModel runs.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using DevExpress.Xpf.Core;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Models;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.Components.ViewModels;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Trade;
using Model;
using Model.Client;
using Client.Contracts;
using GarsaVik.Client.Components.Views;
using System.ComponentModel.Composition.Hosting;

namespace GarsaVik.Client.Components.Models
{
    /// <summary>
    /// Only members marked DataMember are part of the contract, and _isLight is the only one here.
    /// </summary>
    [DataContract]
    internal sealed class ModelMarketWatch : BaseMarketWatchModel<MarketWatchViewModel>
    {
        [DataMember]
        private bool _isLight = true;

        public ModelMarketWatch(){}


        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private ISignalsProcessor SignalsProcessor { get; set; }

        [Import]
        private IFactorySignalVm FactorySignalVm { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }
        
        [Import]
        private ISystemLog SystemLog { get; set; }

        [Import]
        private IChartViewManager ChartViewManager { get; set; }
        
        [Import]
        private IUserManager UserProcessor { get; set; }
        
        /// <summary>
        /// Header and Name return the same localized string.
        /// </summary>
        protected override string Header
        {
            get { return ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView; }
        }

        public override string Name
        {
            get { return ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView; }
        }

        protected override void CreateViewAndViewModel()
        {
            // The flag is applied before the view exists, so the view starts in the saved mode.
            SetIsLight(_isLight);
            // Half of these services come from the base model and the rest from the imports above,
            // and each is passed straight to the view model.
            ViewModel = new MarketWatchViewModel(DomainEventManager,
                                                 InstrumentsVm,
                                                 RepositoryFactory,
                                                 MefHost,
                                                 SignalsProcessor,
                                                 FactorySignalVm,
                                                 ClientTradeProcessor,
                                                 SystemLog,
                                                 ChartViewManager,
                                                 UserProcessor);
            View = new MarketWatchView(ViewModel);
        }


        /// <summary>
        /// Keeps the field in step so the value is written out with the model and reused on the
        /// next creation.
        /// </summary>
        protected override void OnIsLightChanged(bool isLight)
        {
            _isLight = isLight;
        }
    }
}
