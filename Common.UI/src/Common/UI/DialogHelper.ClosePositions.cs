/*
 * Static factory for trade dialogs. Each method builds one concrete dialog and returns it typed as
 * an interface, so callers depend on the interface and never on the dialog class. Arguments are
 * passed to the dialog constructor unchanged and in the same order. The factory keeps no state, so
 * every call creates a new instance.
 */
using GarsaVik.Common.UI.Windows.Dialogs;
using GarsaVik.Model.Client.Trade;
using Model;
using Model.Client;

namespace Common.UI
{
    /// <summary>
    /// Создание торговых диалогов.
    /// </summary>
    public sealed class TradeDialogFactory
    {
        public static ClientSetClientScope FreeComponent(
            double value,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            bool isEnabled,
            string title)
        {
            return new OrderInstallationDialog(
                value,
                currentPrice,
                orderType,
                directionType,
                priceType,
                isEnabled,
                title);
        }

        /// <summary>
        /// Takes the same arguments as FreeComponent plus oldValue. The resulting dialog stores
        /// oldValue in its view model and marks itself as a modification.
        /// </summary>
        public static ClientSetClientScope FreeDatabase(
            double value,
            double oldValue,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            bool isEnabled,
            string title)
        {
            return new OrderModificationDialog(
                value,
                oldValue,
                currentPrice,
                orderType,
                directionType,
                priceType,
                isEnabled,
                title);
        }

        /// <summary>
        /// Unlike the other order factories, title comes before volume and there is no isEnabled
        /// flag. This matches the PendingOrderInstallationDialog constructor's parameter order.
        /// </summary>
        public static SolutionListClientScope ClearSymbol(
            double value,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            string title,
            double volume)
        {
            return new PendingOrderInstallationDialog(
                value,
                currentPrice,
                orderType,
                directionType,
                priceType,
                title,
                volume);
        }

        /// <summary>
        /// Takes no arguments and creates a new dialog on each call.
        /// </summary>
        public static ActionTableClientScope SortProcess()
        {
            return new ClosePositionsDialog();
        }

        public static PackageDictionaryClientScope ShowResource()
        {
            return new ClosePositionsOptionsDialog();
        }

        /// <summary>
        /// Both filters are handed to the confirmation dialog as given. Nothing here checks or
        /// compares them.
        /// </summary>
        public static ActivityResolverClientScope SplitAddin(
            PositionCloseFilter firstFilter,
            PositionCloseFilter secondFilter)
        {
            return new ClosePositionsConfirmationDialog(
                firstFilter,
                secondFilter);
        }
    }
}
