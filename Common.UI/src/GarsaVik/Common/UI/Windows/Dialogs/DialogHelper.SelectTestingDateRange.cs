/*
 * Dialog for choosing a testing period and an optional history-check period. All four date
 * properties forward to SelectDateRangeViewModel, the same view model the optimization range
 * dialog uses. The constructor assigns the testing title resource and calls ClearSymbol with 450,
 * so only the title and view type differ from that dialog.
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
    internal sealed class SelectTestingDateRangeDialog :
        BaseDialog<SelectDateRangeViewModel, SelectTestingDateRangeView>,
        DriveConverterClientScope
    {
        public SelectTestingDateRangeDialog()
        {
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_SelectTestingDateRange_Title;
            WindowSerializerClientScope.ClearSymbol(this, 450);
        }

        /// <summary>
        /// Начало периода проверки истории.
        /// </summary>
        public DateTime? EnableStore
        {
            // Both history-check bounds are DateTime?, so null means unset. Null is stored in the
            // view model as is.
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
        /// Начало периода тестирования.
        /// </summary>
        public DateTime BuildPartition
        {
            // From and To always hold a value. This property copies it to and from the view model
            // without any ordering check.
            get => ViewModel.From;
            set => ViewModel.From = value;
        }

        /// <summary>
        /// Конец периода тестирования.
        /// </summary>
        public DateTime InsertMenuItem
        {
            get => ViewModel.To;
            set => ViewModel.To = value;
        }
    }
}
