using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Components.TestingStrategies.BalanceChart.Models;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// Настройки вывода графика баланса тестирования.
    /// </summary>
    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class TestingBalanceChartModelFactory : Client.Contracts.IViewFactory
    {
        /// <summary>
        /// Контейнер MEF.
        /// </summary>
        [Import]
        private Client.Contracts.IMefHost MefHost { get; set; }

        #region IPanelSettings Members

        /// <summary>
        /// Возвращает разрешенные рамки для вида.
        /// </summary>
        public ViewDockPosition ValidDockPosition
        {
            // This limits where the balance chart panel may be docked.
            get { return ViewDockPosition.Bottom | ViewDockPosition.Top; }
        }

        /// <summary>
        /// Возвращает заголовок вида.
        /// </summary>
        public string Caption
        {
            // This must produce the same text as TestingBalanceChartModel.Caption, so the panel
            // and its view show one title.
            get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), GarsaVik.Client.Components.ResourcesLocalization.Resources.TestingBalanceChart_Title); }
        }

        /// <summary>
        /// Возвращает описание вида.
        /// </summary>
        public string Description
        {
            get { return AssistantManager.FreeDatabase(5304); }
        }

        /// <summary>
        /// Создает представление графика баланса.
        /// </summary>
        /// <returns>Представление.</returns>
        public IViewState CreateViewState()
        {
            // Сам график баланса.
            var chart = new TestingBalanceChartModel();
            // The chart's Control getter uses its own imported MefHost, which new alone does not
            // set. This call comes before the chart is returned.
            MefHost.ShowResource(chart);
            return chart;
        }

        /// <summary>
        /// Возвращает объект, стоящий за настройками.
        /// </summary>
        /// <returns>Content provider.</returns>
        public Uri GetResourceDictionaryUri()
        {
            // No content object stands behind these settings.
            return null;
        }

        /// <summary>
        /// Возвращает тип вида, для которого предназначен этот обьект.
        /// </summary>
        public Type GetTypeOfView
        {
            get { return BookmarkSet.FreeDatabase(DirectoryEditor.FreeComponent()); }
        }

        #endregion
    }
}
