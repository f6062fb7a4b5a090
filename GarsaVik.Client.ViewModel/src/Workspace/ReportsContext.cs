/*
 * Holds the order-history and report view models for the reports workspace and is exported to MEF
 * under IReportsContext. Replacing either view model raises a property-change notification for
 * that property, even when the same instance is assigned again. IsTester is a plain auto-property
 * that raises no notification, so a binding sees a change only when it reads the property again.
 */
using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Workspace
{
    /// <summary>Контекст рабочего пространства "Отчёты".</summary>
    [Export(typeof (IReportsContext))]
    public class ReportsContext : ViewModelBase, IReportsContext
    {
        private BaseHistoryOrdersVm _historyOrdersViewModel;
        private ReportsVm _reportsVm;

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

        /// <summary>Модель ВьюМодели отчётов.</summary>
        public ReportsVm ReportsVm
        {
            get { return _reportsVm; }
            set
            {
                _reportsVm = value;
                OnPropertyChanged("ReportsVm");
            }
        }

        /// <summary>
        /// Является ли пользователь тестером.
        /// </summary>
        public bool IsTester { get; set; }

        #endregion
    }
}
