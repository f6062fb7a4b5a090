/*
 * Order entry dialog built on OrderInstallationViewModel. The constructor forwards all seven
 * arguments to the BaseDialog constructor, calls ClearSymbol with 404, then assigns InsertDatabase
 * from a localized resource. Price, current price and the stop-loss flag go through the view
 * model. Volume lives in a field of this class. PropertyChanged subscriptions are redirected to
 * the view model's event. OrderModificationDialog derives from this class and reuses its
 * constructor.
 */
using Common.UI;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Common.UI.ResourcesLocalization;
using System.ComponentModel;
using Model.Client;
using Model;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог создания (исполнения) ордера.
    /// </summary>
    internal class OrderInstallationDialog:
        BaseDialog<OrderInstallationViewModel, OrderInstallationView>,
        ClientSetClientScope
    {
        #region Public and private fields, properties, constructor

        /// <summary>
        /// Stored in this field alone, unlike Value, which lives in the view model. It is 0 until a
        /// caller sets it.
        /// </summary>
        private decimal volume;

        public OrderInstallationDialog(
            double value,
            double currentPrice,
            ClientPosition orderType,
            Instrument directionType,
            TradeAccount priceType,
            bool isEnabled,
            string title)
            : base(value, currentPrice, orderType, directionType, priceType, isEnabled, title)
        {
            WindowSerializerClientScope.ClearSymbol(this, 404);
            
            InsertDatabase = ResourcesLocalization.Resources.Dialogs_OrderInstallation_Title;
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
            get => volume;
            set => volume = value;
        }
        
        /// <summary>
        /// Текущая цена.
        /// </summary>
        public double CurrentPrice
        {
            // Write-only: callers can push a new current price but cannot read it back through
            // this class.
            set => ViewModel.CurrentPrice = value;
        }

        /// <summary>
        /// Включить стоп-лосс и тейк-профит в приказ.
        /// </summary>
        public bool? IsStopLoss => ViewModel.IsStopLoss;

        /// <summary>
        /// Custom add and remove attach handlers to the view model's event. Listeners therefore
        /// hear the view model's property changes, and this class never raises the event itself.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged
        {
            add => ViewModel.PropertyChanged += value;
            remove => ViewModel.PropertyChanged -= value;
        }
        #endregion
    }
}
