/*
 * Builds the chart panel used during strategy testing the first time Control is read, then caches
 * it. The view model comes from MefHost. A chart menu view model is built from the imported chart
 * manager and instruments, two commands and a selection callback, wrapped in a ChartMenuView and
 * set as the view model's ChartMenu. The view is created last. Caption and Name both return one
 * looked-up text.
 */
using System;
using System.Windows;
using Client.Components;
using GarsaVik.Client.Components.Components.MarketAnalysis.ChartMenu;
using Client.Contracts;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Common.UI;
using GarsaVik.Client.Components;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Testing.Charts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Testing.Charts;
using Model.Client;

namespace GarsaVik.Client.Components.Components.TestingStrategies.Charts
{
    [DataContract]
    public class TestingChartsModel : ViewStateBase<TestingChartsViewModel>
    {
        #region Fields
        private FrameworkElement _control;
        #endregion

        #region Import Mef-components
        /// <summary>
        /// MefHost, TesterChartViewManager and InstrumentsVm are filled by MEF composition. Control
        /// reads all three on its first call, so composition has to finish before then.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private ITesterChartViewManager TesterChartViewManager { get; set; }

        [Import]
        protected IInstrumentsVm InstrumentsVm { get; set; }
        #endregion

        #region Constructor
        public TestingChartsModel()
            : base(AddinSettings.AddinName)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Заголовок окна
        /// </summary>
        public override string Caption
        {
            get { return AssistantManager.FreeDatabase(5347); }
        }

        /// <summary>
        /// Наименование окна
        /// </summary>
        public override string Name
        {
            // Name mirrors Caption, so both give the same looked-up text.
            get { return Caption; }
        }

        /// <summary>
        /// Визуальный контрол
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;

                // The view model comes from the host rather than from a constructor here, and it
                // replaces any ViewModel already set.
                ViewModel = MefHost.FreeComponent<TestingChartsViewModel>();

                ITesterChartViewManager testerChartViewManager = TesterChartViewManager;
                DelegateCommand addFavoritesCommand = new DelegateCommand(AddFavorites, AddinToken.AddinName);
                DelegateCommand removeFavoritesCommand = new DelegateCommand(RemoveFavorites, AddinToken.AddinName);
                IInstrumentsVm instrumentsVm = InstrumentsVm;
                // The menu receives the injected chart manager and instruments, two window-queue
                // scopes and the chart selection callback.
                TestingChartMenuViewModel menuViewModel = new TestingChartMenuViewModel(testerChartViewManager, addFavoritesCommand, removeFavoritesCommand, instrumentsVm, SelectChart);

                // The menu has to be attached before the view is built from this view model.
                ViewModel.ChartMenu = new ChartMenuView(menuViewModel);

                // Caching the view in _control makes later reads return it without fetching
                // another view model or building another menu.
                return _control = new TestingChartsView(ViewModel);
            }
        }

        #endregion

        static void AddFavorites()
        {
        }

        static void RemoveFavorites()
        {
        }

        /// <summary>
        /// Passed to the menu view model as its chart selection callback; it receives a Guid.
        /// </summary>
        private static void SelectChart(Guid numbers)
        {
        }

    }
}
