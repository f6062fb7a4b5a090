/*
 * Dialog for placing a pending order, built on PendingOrderInstallationViewModel. The constructor
 * forwards all seven arguments to BaseDialog, calls ClearSymbol with 444, and assigns
 * InsertDatabase from the same modification title resource that OrderModificationDialog uses.
 * Value, Volume and CurrentPrice read and write the view model directly. StopLoss and TakeProfit
 * are read-only conversions of view-model values. IsStopLoss always returns null.
 */
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Views;
using Model;
using Model.Client;
using System.ComponentModel;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог создания (исполнения) ордера.
    /// </summary>
    internal sealed class PendingOrderInstallationDialog:
        BaseDialog<PendingOrderInstallationViewModel, PendingOrderInstallationView>,
        SolutionListClientScope
    {
        #region Public and private fields, properties, constructor

        public PendingOrderInstallationDialog(
            double value,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            string title,
            double volume)
            : base(value, currentPrice, orderType, directionType, priceType, title, volume)
        {
            WindowSerializerClientScope.ClearSymbol(this, 444);
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_OrderInstallation_Modification_Title;
        }

        /// <summary>
        /// Цена.
        /// </summary>
        public double Value
        {
            get => ViewModel.Value;
            set => ViewModel.Value = value;
        }

        /// <summary>
        /// Объём.
        /// </summary>
        public decimal Volume
        {
            // Unlike OrderInstallationDialog, volume is kept in the view model, so a value set
            // here is the one the view model holds.
            get => ViewModel.Volume;
            set => ViewModel.Volume = value;
        }

        /// <summary>
        /// Текущая цена.
        /// </summary>
        public double CurrentPrice
        {
            get => ViewModel.CurrentPrice;
            set => ViewModel.CurrentPrice = value;
        }

        /// <summary>
        /// Включить тейк-профита в приказ.
        /// </summary>
        public bool? IsStopLoss => null;

        /// <summary>
        /// Стоп-лосс.
        /// </summary>
        public double StopLoss => (double)AssistantOptionsClientScope.FreeDatabase(ViewModel.StopLoss);

        /// <summary>
        /// Тейк-профит.
        /// </summary>
        public double TakeProfit => (double)AssistantOptionsClientScope.FreeDatabase(ViewModel.TakeProfit);
        
        /// <summary>
        /// Handlers are attached to the view model's event. To detach one, remove it through this
        /// same event.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged
        {
            add => ViewModel.PropertyChanged += value;
            remove => ViewModel.PropertyChanged -= value;
        }
        #endregion
    }
}
