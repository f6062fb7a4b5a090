/*
 * Holds the order-history view model for the analysis workspace and is exported to MEF under
 * IAnalyseContext. Replacing HistoryOrdersVm raises a property-change notification, so bound views
 * pick up the new instance.
 */
using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Workspace
{
    /// <summary>Контекст рабочего пространства "Анализ".</summary>
    [Export(typeof (IAnalyseContext))]
    public sealed class AnalyseContext : ViewModelBase, IAnalyseContext
    {
        private BaseHistoryOrdersVm _historyOrdersViewModel;

        #region Properties

        /// <summary>Доступ к истории ордеров.</summary>
        public BaseHistoryOrdersVm HistoryOrdersVm
        {
            get { return _historyOrdersViewModel; }
            set
            {
                _historyOrdersViewModel = value;
                OnPropertyChanged("HistoryOrdersVm");
            }
        }

        #endregion
    }
}
