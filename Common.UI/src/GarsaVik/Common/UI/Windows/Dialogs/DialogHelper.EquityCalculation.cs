/*
 * Dialog exposing three boolean choices through its interface. Each choice forwards to one of the
 * view model's M1, H1 and D1 flags, and no value is kept in the dialog itself.
 */
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог расчёта доходности.
    /// </summary>
    internal sealed class EquityCalculationDialog :
        BaseDialog<EquityCalculationViewModel, EquityCalculationView>,
        IconEventArgsClientScope
    {
        /// <summary>
        /// Unlike most sibling dialogs, this constructor only assigns InsertDatabase. It makes no
        /// WindowSerializerClientScope.ClearSymbol call.
        /// </summary>
        public EquityCalculationDialog()
        {
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_EquityCalculation_Title;
        }

        /// <summary>
        /// По минутам.
        /// </summary>
        public bool DetachMemory
        {
            // No backing field: each getter reads the view model, so values set on the view model
            // elsewhere show up here.
            get => ViewModel.M1;
            set => ViewModel.M1 = value;
        }

        /// <summary>
        /// По часам.
        /// </summary>
        public bool DisconnectBuilder
        {
            get => ViewModel.H1;
            set => ViewModel.H1 = value;
        }

        /// <summary>
        /// По дням.
        /// </summary>
        public bool UnregisterAspect
        {
            get => ViewModel.D1;
            set => ViewModel.D1 = value;
        }
    }
}
