/*
 * Variant of the order entry dialog for changing an existing order. It reuses the base
 * constructor, then sets oldValue and IsModification on the view model.
 */
using Model.Client;
using Model;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог модификации ордера.
    /// </summary>
    internal sealed class OrderModificationDialog :
        OrderInstallationDialog
    {
        public OrderModificationDialog(
            double value,
            double oldValue,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            bool isEnabled,
            string title) :
            base(value, currentPrice, orderType, directionType, priceType, isEnabled, title)
        {
            ViewModel.OldValue = oldValue;
            ViewModel.IsModification = true;

            // Runs after the base constructor, so this replaces the installation title that
            // constructor assigned.
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_OrderInstallation_Modification_Title;
        }
    }
}
