/*
 * Dialog with an integer spread and two flags, each forwarded to SpreadViewModel with no local
 * state. The constructor calls ClearSymbol with 404, the same number OrderInstallationDialog
 * passes, and assigns InsertDatabase from the spread title resource.
 */
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог выбора типа прогона.
    /// </summary>
    internal sealed class SpreadDialog :
        BaseDialog<SpreadViewModel, SpreadView>,
        PartitionConverterClientScope
    {
        public SpreadDialog()
        {
            WindowSerializerClientScope.ClearSymbol(this, 404);
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_Spread_Title;
        }

        /// <summary>
        /// Отступы.
        /// </summary>
        public int SaveQueue
        {
            // Any int, including a negative one, goes straight to ViewModel.Spread. No range is
            // enforced in this property.
            get => ViewModel.Spread;
            set => ViewModel.Spread = value;
        }

        /// <summary>
        /// Динамические индикаторы.
        /// </summary>
        public bool ClearOutline
        {
            get => ViewModel.IsDynamic;
            set => ViewModel.IsDynamic = value;
        }

        /// <summary>
        /// Реальные котировки.
        /// </summary>
        public bool SplitTextFile
        {
            get => ViewModel.IsReal;
            set => ViewModel.IsReal = value;
        }
    }
}
