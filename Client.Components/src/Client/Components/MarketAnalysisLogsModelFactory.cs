using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using Model;

namespace Client.Components
{
    /// <summary>
    /// Фабрика панели логов анализа рынка.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class MarketAnalysisLogsModelFactory : LogsModelFactory
    {
        #region Constructor
        /// <summary>
        /// Конструктор.
        /// </summary>
        public MarketAnalysisLogsModelFactory()
        {

        }
        #endregion
    }
}
