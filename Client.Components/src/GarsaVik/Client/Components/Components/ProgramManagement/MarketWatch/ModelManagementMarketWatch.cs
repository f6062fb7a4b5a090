/*
 * Persisted view state for the program-management market watch. It takes its services from MEF
 * imports and builds the view model and view from them. CreateViewAndViewModel first restores the
 * saved light flag into the base class. It then builds a MarketWatchViewModel from base-class
 * members and the seven imported services, and wraps it in a MarketWatchView. OnIsLightChanged
 * mirrors later changes back into the serialized field, so the flag survives a save and reload.
 */
using System.Windows;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Contracts;
using Model.Client;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Models;
using GarsaVik.Client.Components.Views;
using GarsaVik.Client.Components.ViewModels;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Factory;
using Client.ProgramSettings;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Components.ProgramManagement.MarketWatch
{
    [DataContract]
    internal sealed class ModelManagementMarketWatch : BaseMarketWatchModel<MarketWatchViewModel>
    {
        /// <summary>
        /// Serialized flag. It defaults to true and is updated by OnIsLightChanged.
        /// </summary>
        [DataMember]
        private bool _isLight = true;

        #region Constructors

        public ModelManagementMarketWatch()
        {

        }

       #endregion

       #region Aggregation Fields

       /// <summary>
       /// Backing fields for the MEF imports below. All of them are passed to the view model's
       /// constructor.
       /// </summary>
       private IMefHost _mefHost;
       private ISignalsProcessor _signalsProcessor;
       private IFactorySignalVm _factorySignals;
        private IClientTradeProcessor clientTradeProcessor;
       private ISystemLog systemLog;
        private IManagementChartViewManager chartViewManager;
        private IUserManager userProcessor;

        #endregion

        #region MEF Import Properties

        [Import]
       private IMefHost MefHost
       {
           set { _mefHost = value; }
           get { return _mefHost; }
       }

       [Import]
       private ISignalsProcessor SignalsProcessor
       {
           set { _signalsProcessor = value; }
           get { return _signalsProcessor; }
       }

       [Import]
       private IFactorySignalVm FactorySignalVm
       {
           set { _factorySignals = value; }
           get { return _factorySignals; }
       }

       [Import]
       private IClientTradeProcessor ClientTradeProcessor
       {
           set { clientTradeProcessor = value; }
           get { return clientTradeProcessor; }
       }

       [Import]
       private ISystemLog SystemLog
       {
           set { systemLog = value; }
           get { return systemLog; }
       }

        [Import]
        private IManagementChartViewManager ChartViewManager
        {
            set { chartViewManager = value; }
            get { return chartViewManager; }
        }

       [Import]
       private IUserManager UserProcessor
       {
           set { userProcessor = value; }
           get { return userProcessor; }
       }

       #endregion

        #region Properties

        /// <summary>
        /// The header and the Name both use the same localized market watch caption.
        /// </summary>
        protected override string Header
        {
            get { return ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView; }
        }

        public override string Name { get { return ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView; } }

        #endregion

       #region Overrides

       /// <summary>
       /// Builds the view model and then the view. Every import has to be composed before this
       /// runs, because each one is passed in as it is.
       /// </summary>
       protected  override void CreateViewAndViewModel()
       {
           // Reapplies the persisted flag to the base class before the view model and view exist.
           SetIsLight(_isLight);

           // Combines the base-class DomainEventManager, InstrumentsVm and RepositoryFactory with
           // the imported services.
           ViewModel = new MarketWatchViewModel(
               DomainEventManager,
               InstrumentsVm,
               RepositoryFactory,
               MefHost,
               _signalsProcessor,
               FactorySignalVm,
               ClientTradeProcessor,
               SystemLog,
               ChartViewManager,
               UserProcessor);

            // The view receives the view model that was just created.
            View = new MarketWatchView(ViewModel);

       }

       protected override void OnIsLightChanged(bool value)
       {
           // Storing the value here is what makes the change persist, because _isLight is a
           // DataMember.
           _isLight = value;
       }

       #endregion
    }
}
