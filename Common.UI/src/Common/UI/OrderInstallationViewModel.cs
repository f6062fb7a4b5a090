/*
 * Holds the state of a stop-loss or take-profit dialog for one ClientPosition. It keeps a price
 * level (Value) and a signed pip distance (Pips) in step: setting either one recomputes the other
 * from a base price, and the isUpdating flag stops the two setters from calling each other
 * forever. Each change to Value or CurrentPrice runs ValidateValue, which adds or removes one
 * error in errorsHelper and raises ErrorsChanged. OldValue and OldPips describe the level already
 * set on the order, and HasErrors also turns true when the new Value matches OldValue closely
 * enough.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using GarsaVik.Model.Trade;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using Model;
using Model.Client;

namespace Common.UI
{
    /// <summary>
    /// Data model for StopLoss and TakeProfit dialogs 
    /// </summary>
    internal sealed class OrderInstallationViewModel : INotifyPropertyChanged, INotifyDataErrorInfo 
    {
        /// <summary>
        /// Set once in the constructor and dereferenced without null checks by the conversions,
        /// ApplyDirection and ValidateValue, so none of the three may be null.
        /// </summary>
        private readonly ClientPosition order;
        private readonly Instrument symbol;
        private readonly TradeAccount account;
        /// <summary>
        /// Error store behind INotifyDataErrorInfo: ValidateValue writes to it, while GetErrors and
        /// HasErrors read from it.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper errorsHelper = new NotifyDataErrorInfoHelper();

        private double levelValue;
        private int pips;
        private double currentPrice;
        private bool isModification;
        /// <summary>
        /// Existing level and its pip distance, shown when IsModification is set; HasErrors
        /// compares Value against oldValue.
        /// </summary>
        private double oldValue;
        private int oldPips;
        private int valueScale;
        private string valueFormat;
        private decimal increment;
        private EventHandler<DataErrorsChangedEventArgs> errorsChanged;
        private PropertyChangedEventHandler propertyChanged;

        public OrderInstallationViewModel(double value, double currentPrice, ClientPosition order, Instrument symbol, TradeAccount account,
            bool isStopLoss, string positionInfo)
        {
            this.order = order;
            this.symbol = symbol;
            this.account = account;
            // The order of these steps matters. ValueScale must be set before ValueFormat and
            // Increment, which are built from it. IsStopLoss and CurrentPrice must be set before
            // Value, because the Value setter reads them through ApplyDirection and ValidateValue.
            ValueScale = symbol.PriceScale;
            ValueFormat = NetworkInvokerClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(22116), (object)ValueScale);
            // Increment is 1 scaled down by ValueScale - 1 decimal places, so a PriceScale of 5
            // gives 0.0001. The decimal constructor throws unless ValueScale - 1 is between 0 and
            // 28.
            Increment = new decimal(1, 0, 0, false, (byte)(ValueScale - 1));
            IsStopLoss = isStopLoss;
            PositionInfo = positionInfo;
            CurrentPrice = currentPrice;
            Value = value;
            // Runs validation once all fields are set, so the error state matches the final Value
            // even when the Value setter returned early.
            Validate();
        }

        public double Value
        {
            get { return levelValue; }
            set
            {
                // Returns before any notification, validation or pip update when the helper
                // reports true for the new and current values.
                if (PathStackClientScope.FreeDatabase(ref value, levelValue)) return;

                levelValue = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21935));
                // Validation runs before the pip update. The second notification comes after both
                // steps so that listeners see the new error state and Pips.
                ValidateValue();
                UpdatePipsFromValue();
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
            }
        }

        /// <summary>
        /// Set while one conversion is running so the other returns at once. Without it, Value →
        /// Pips → Value would recurse without end.
        /// </summary>
        private bool isUpdating; // protection from recursion

        private void UpdatePipsFromValue()
        {
            if (isUpdating) return;

            isUpdating = true;
            // The base price is CurrentPrice when order.SelectDockingPane() is true and the
            // order's OpenPrice otherwise. UpdateValueFromPips uses the same rule, so the two
            // conversions stay inverse to each other.
            var basePrice = order.SelectDockingPane() ? CurrentPrice : order.OpenPrice;
            var roundedValue = OrderPriceRounding.FreeComponent(Value, symbol.PricePower, symbol.PriceScale);
            // If the rounded price fails the helper check, Pips becomes 0. Otherwise the offset
            // from the base price is scaled by ValueScale, rounded to an int and given its sign by
            // ApplyDirection. The Pips setter this triggers calls back here and returns because
            // isUpdating is set.
            if (!ActivatorTreeFunctionType.FreeDatabase(ref roundedValue))
                Pips = 0;
            else
                Pips = ApplyDirection((int)Math.Round((Value - basePrice) * DomainSetFunctionType.FreeDatabase(10d, ValueScale)));
            isUpdating = false;
        }

        private void UpdateValueFromPips()
        {
            if (isUpdating) return;

            isUpdating = true;
            var basePrice = order.SelectDockingPane() ? CurrentPrice : order.OpenPrice;
            // Reverses UpdatePipsFromValue. ApplyDirection is its own inverse, so applying it to
            // Pips gives back the raw signed offset before it is scaled down and added to the base
            // price. The int result divided by a double gives a fractional price.
            Value = ApplyDirection(Pips) / DomainSetFunctionType.FreeDatabase(10d, ValueScale) + basePrice;
            isUpdating = false;
        }

        public int ValueScale
        {
            get { return valueScale; }
            private set { valueScale = value; }
        }

        public string ValueFormat
        {
            get { return valueFormat; }
            private set { valueFormat = value; }
        }

        public decimal Increment
        {
            get { return increment; }
            private set { increment = value; }
        }

        public int Pips
        {
            get { return pips; }
            set
            {
                // Assigning the same int does nothing. Otherwise Value is recomputed, unless this
                // assignment came from UpdatePipsFromValue.
                if (value == pips) return;

                pips = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22125));
                UpdateValueFromPips();
            }
        }

        public double OldValue
        {
            get { return oldValue; }
            internal set
            {
                // OldPips is not refreshed here. It is recomputed only by the IsModification
                // setter, and by CurrentPrice while IsModification is true, so set OldValue before
                // IsModification.
                if (PathStackClientScope.FreeDatabase(ref value, oldValue)) return;

                oldValue = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22134));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
            }
        }

        public int OldPips
        {
            get { return oldPips; }
            private set
            {
                if (value == oldPips) return;

                oldPips = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22151));
            }
        }

        public bool IsStopLoss { get; private set; }

        public string PositionInfo { get; private set; }

        public bool IsModification
        {
            get { return isModification; }
            internal set
            {
                // There is no equality check: every assignment recomputes OldPips and notifies.
                // Validation is not rerun here, so the IsModification branch in ValidateValue
                // takes effect on the next Value or CurrentPrice change.
                isModification = value;
                UpdateOldPips();
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22166));
            }
        }

        internal double CurrentPrice
        {
            get { return currentPrice; }
            set
            {
                // There is no equality check, so each price update revalidates. Pips is not
                // recomputed here and keeps the base price from the last Value or Pips change.
                currentPrice = value;
                ValidateValue();
                if (IsModification)
                    UpdateOldPips();
            }
        }

        private void Validate()
        {
            ValidateValue();
        }

        private void ValidateValue()
        {
            // A stop-loss is checked with OrderPriceChecks.FreeDatabase and a take-profit with
            // ClearSymbol. Both measure against CurrentPrice for market execution rules and
            // OpenPrice otherwise, together with the account freeze level and symbol.PricePower.
            var errorMessage = global::GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_OrderInstallation_Modification_Errors_InvalidValue;
            bool isInvalid;

            if (IsStopLoss)
            {
                isInvalid = !Model.OrderPriceChecks.FreeDatabase(Value,
                    GarsaVik.Model.Trade.ExecutionRuleExtensions.IsMarket(order.ExecutionRule) ? CurrentPrice : order.OpenPrice, order.ExecutionRule, account.TradeAccountType.FreezeLevel, symbol.PricePower);
                // On IcEcn accounts a stop-loss must also pass IsEntryTriggered against the
                // order's MinStopLoss. This check is added only when that stop level passes the
                // helper test, and it can only make the result invalid.
                if (account.Category == GarsaVik.Model.Trade.AccountCategory.IcEcn)
                {
                    var stopLevel = ((StoreLayoutFunctionType<PositionOrder>) order).MinStopLoss;
                    if (ActivatorTreeFunctionType.FreeDatabase(ref stopLevel))
                    {
                        var isValidStop = Model.TradeMath.IsEntryTriggered(Value, stopLevel, GarsaVik.Model.Trade.ExecutionRuleExtensions.IsBuy(order.ExecutionRule));
                        isInvalid = isInvalid || !isValidStop;
                    }
                }
            }
            else // TakeProfit
            {
                isInvalid = !Model.OrderPriceChecks.ClearSymbol(Value,
                    GarsaVik.Model.Trade.ExecutionRuleExtensions.IsMarket(order.ExecutionRule) ? CurrentPrice : order.OpenPrice, order.ExecutionRule, account.TradeAccountType.FreezeLevel, symbol.PricePower);
            }

            // A negative Value is always invalid. When the rounded price fails the helper check,
            // the result depends only on IsModification and replaces the earlier outcome: invalid
            // for a new level, valid for a modification.
            if (Value < 0)
                isInvalid = true;
            else
            {
                var roundedValue = OrderPriceRounding.FreeComponent(Value, symbol.PricePower, symbol.PriceScale);
                if (!ActivatorTreeFunctionType.FreeDatabase(ref roundedValue))
                    isInvalid = !IsModification;
            }

            // The same message is added or removed under the same key, and ErrorsChanged is raised
            // after every validation, whether or not the result changed.
            if (isInvalid)
                errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(21935), errorMessage, null);
            else
                errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(21935), errorMessage);

            RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(21935));
        }

        private void UpdateOldPips()
        {
            var basePrice = GarsaVik.Model.Trade.ExecutionRuleExtensions.IsMarket(order.ExecutionRule) ? CurrentPrice : order.OpenPrice;
            // Uses the IsMarket rule for the base price, like ValidateValue, and the same scaling
            // and sign rule as UpdatePipsFromValue, so OldPips can be compared directly with Pips.
            OldPips = ApplyDirection((int)Math.Round((OldValue - basePrice) * DomainSetFunctionType.FreeDatabase(10d, ValueScale)));
        }

        private int ApplyDirection(int pipsValue)
        {
            // Negates the value for a stop-loss on a buy and for a take-profit on a sell, so that
            // a raw offset of +25 becomes -25 in those two cases. Applying it twice returns the
            // input.
            if (IsStopLoss && GarsaVik.Model.Trade.ExecutionRuleExtensions.IsBuy(order.ExecutionRule) || (!IsStopLoss && !GarsaVik.Model.Trade.ExecutionRuleExtensions.IsBuy(order.ExecutionRule)))
                pipsValue = -pipsValue;

            return pipsValue;
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return errorsHelper.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            // True when the helper holds errors, or when Value minus OldValue, passed through the
            // helper, falls below double.Epsilon.
            get { return errorsHelper.HasErrors || MenuLayoutFunctionType.FreeDatabase(Value - OldValue) < double.Epsilon; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add
            {
                EventHandler<DataErrorsChangedEventArgs> handler2;
                EventHandler<DataErrorsChangedEventArgs> current = errorsChanged;
                // Lock-free update: read the handler, build the new one, and swap it in only if
                // the field still holds what was read. Otherwise retry with the value
                // CompareExchange returned. remove follows the same loop.
                do
                {
                    handler2 = current;
                    var handler3 = (EventHandler<DataErrorsChangedEventArgs>)XmlFileDictionaryClientScope.FreeDatabase(handler2, value);
                    current = Interlocked.CompareExchange(ref errorsChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
            remove
            {
                EventHandler<DataErrorsChangedEventArgs> handler2;
                EventHandler<DataErrorsChangedEventArgs> current = errorsChanged;
                do
                {
                    handler2 = current;
                    var handler3 = (EventHandler<DataErrorsChangedEventArgs>)TemplateSiteClientScope.FreeDatabase(handler2, value);
                    current = Interlocked.CompareExchange(ref errorsChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
        }

        public void RaiseErrorsChanged([CallerMemberName] string propertyName = null)
        {
            var handler = errorsChanged; // save to temp variable to prevent raise after assigning to null another thread
            if (handler != null)
            {
                // The property-changed notification is raised only when ErrorsChanged has
                // subscribers, and only after they have run.
                PartitionContextClientScope.FreeDatabase(handler, this, FunctionInfoClientScope.FreeDatabase(propertyName));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    handler2 = current;
                    var handler3 = (PropertyChangedEventHandler)XmlFileDictionaryClientScope.FreeDatabase(handler2, value);
                    current = Interlocked.CompareExchange(ref propertyChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
            remove
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    handler2 = current;
                    var handler3 = (PropertyChangedEventHandler)TemplateSiteClientScope.FreeDatabase(handler2, value);
                    current = Interlocked.CompareExchange(ref propertyChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
        }

        // Create the OnPropertyChanged method to raise the event
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the field to a local variable so that a concurrent remove cannot set it to
            // null between the check and the call.
            var changed = propertyChanged;
            if (changed != null)
                StreamTokenClientScope.FreeDatabase(changed, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }
    }
}
