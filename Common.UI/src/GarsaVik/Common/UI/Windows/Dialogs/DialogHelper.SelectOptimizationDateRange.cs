/*
 * Dialog for picking an optimization period plus an optional history-check period. Its four date
 * properties forward to SelectDateRangeViewModel. It shares that view model type and the
 * DriveConverterClientScope interface with SelectTestingDateRangeDialog. The two differ only in
 * view type and title resource, and both call ClearSymbol with 450.
 */
using System;
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог выбора дат.
    /// </summary>
    internal sealed class SelectOptimizationDateRangeDialog :
        BaseDialog<SelectDateRangeViewModel, SelectOptimizationDateRangeView>,
        DriveConverterClientScope
    {
        public SelectOptimizationDateRangeDialog()
        {
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_SelectOptimizationDateRange_Title;
            WindowSerializerClientScope.ClearSymbol(this, 450);
        }

        /// <summary>
        /// Начало периода проверки истории.
        /// </summary>
        public DateTime? EnableStore
        {
            // Nullable, unlike BuildPartition and InsertMenuItem, so callers may leave the
            // history-check bounds unset. A null passes straight through to ViewModel.EnabledFrom.
            get => ViewModel.EnabledFrom;
            set => ViewModel.EnabledFrom = value;
        }

        /// <summary>
        /// Конец периода проверки истории.
        /// </summary>
        public DateTime? DetachLine
        {
            get => ViewModel.EnabledTo;
            set => ViewModel.EnabledTo = value;
        }

        /// <summary>
        /// Начало периода оптимизации.
        /// </summary>
        public DateTime BuildPartition
        {
            // Non-nullable, so a read always yields a DateTime from ViewModel.From. The value is
            // passed on as given, with no comparison against InsertMenuItem.
            get => ViewModel.From;
            set => ViewModel.From = value;
        }

        /// <summary>
        /// Конец периода оптимизации.
        /// </summary>
        public DateTime InsertMenuItem
        {
            get => ViewModel.To;
            set => ViewModel.To = value;
        }
    }
}
