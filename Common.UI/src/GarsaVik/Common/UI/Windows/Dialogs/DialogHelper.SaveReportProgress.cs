using System;
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог прогресса сохранения отчёта.
    /// </summary>
    internal sealed class SaveReportProgressDialog :
        BaseDialog<SaveReportProgressViewModel, SaveReportProgressView>,
        PartitionSettingsClientScope
    {
        /// <summary>
        /// Callers mostly push values in. Every property except IncreaseServer is write-only, so
        /// progress can't be read back through this dialog.
        /// </summary>
        public SaveReportProgressDialog()
        {
            WindowSerializerClientScope.ClearSymbol(this, 537);
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_SaveReportProgress_Title;
        }

        /// <summary>
        /// Файл.
        /// </summary>
        public string ExitAssembly
        {
            // The file name is only forwarded. The file is not opened or checked here.
            set => ViewModel.FileName = value;
        }

        /// <summary>
        /// Дата формирования.
        /// </summary>
        public DateTime ResolveNode
        {
            set => ViewModel.FormationDate = value;
        }

        /// <summary>
        /// Период с.
        /// </summary>
        public DateTime ResolveDockingPane
        {
            set => ViewModel.PeriodFrom = value;
        }

        /// <summary>
        /// Период по.
        /// </summary>
        public DateTime DisposeFile
        {
            set => ViewModel.PeriodTo = value;
        }

        /// <summary>
        /// Результат торговли.
        /// </summary>
        public string IncreaseServer
        {
            // The trade result is the only value with a getter, so the caller can read back what
            // the view model holds.
            get => ViewModel.ResultOfTrade;
            set => ViewModel.ResultOfTrade = value;
        }

        /// <summary>
        /// Вид счёта.
        /// </summary>
        public string CleanActivator
        {
            set => ViewModel.AccountType = value;
        }

        /// <summary>
        /// Файл упущенной прибыли.
        /// </summary>
        public bool HidePath
        {
            set => ViewModel.IsFile = value;
        }

        /// <summary>
        /// Прогресс.
        /// </summary>
        public double BuildDialog
        {
            // Progress is passed as is, with no clamping here.
            set => ViewModel.ProgressValue = value;
        }

        /// <summary>
        /// Обработано страниц.
        /// </summary>
        public int RebuildSolution
        {
            // Finished and total page counts are set separately. Nothing here keeps the finished
            // count at or below the total.
            set => ViewModel.FinishedPagesCount = value;
        }

        /// <summary>
        /// Размер отчёта.
        /// </summary>
        public long TestStream
        {
            set => ViewModel.ReportSize = value;
        }

        /// <summary>
        /// Всего страниц.
        /// </summary>
        public int RebuildDrive
        {
            set => ViewModel.PagesCount = value;
        }
    }
}
