/*
 * Backs an editor for an order's price, stop loss, take profit and volume, starting from an
 * existing position. Each field is checked against the instrument, the account and the current
 * market price. The constructor snapshots the position's levels as the Old properties, shifts stop
 * and take by a given difference and runs the checks once. After that, each setter re-runs only
 * the checks it affects. Errors are kept in errorsHelper under per-field keys plus one key for the
 * whole-order unchanged check. Each check ends by raising ErrorsChanged, so HasErrors and bindings
 * stay in step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using AccountCategory = GarsaVik.Model.Trade.AccountCategory;
using Resources = GarsaVik.Common.UI.ResourcesLocalization.Resources;

namespace Common.UI
{
	internal sealed class PendingOrderInstallationViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
	{
		private double price;

		private decimal stopLoss;

		private decimal volume;

		private decimal takeProfit;

		private double currentPrice;

		/// <summary>
		/// Mutable through Position, while the Old values stay as captured in the constructor; the
		/// checks read the current Position.
		/// </summary>
		private Model.Client.ClientPosition position;

		private readonly Model.Instrument instrument;

		private readonly Model.Client.TradeAccount account;

		/// <summary>
		/// Threshold below which a stop or take level counts as not set; compared through
		/// IsBelowPriceStep.
		/// </summary>
		private readonly decimal minPriceStep;

		private string positionInfo;

		/// <summary>
		/// Stores errors per key; GetErrors and HasErrors read straight from it.
		/// </summary>
		private readonly NotifyDataErrorInfoHelper errorsHelper = new NotifyDataErrorInfoHelper();

		private double difference;

		private double oldValue;

		private double oldStopLoss;

		private double oldTakeProfit;

		private decimal oldVolume;

		private int valueScale;

		private string valueFormat;

		private string volumeFormat;

		private decimal increment;

		private decimal volumeIncrement;

		public PendingOrderInstallationViewModel(double value, double currentPrice, Model.Client.ClientPosition position, Model.Instrument instrument, Model.Client.TradeAccount account, string positionInfo, double difference)
		{
			// Built from DomainSetFunctionType.FreeDatabase on PricePower and -PriceScale and
			// passed through XmlFileStackFunctionType.FreeDatabase, so the threshold is held as a
			// decimal.
			minPriceStep = XmlFileStackFunctionType.FreeDatabase((double)DomainSetFunctionType.FreeDatabase(instrument.PricePower, -instrument.PriceScale));
			ValueScale = instrument.PriceScale;
			ValueFormat = NetworkInvokerClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(22116), (object)ValueScale);
			VolumeFormat = NetworkInvokerClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(22116), (object)account.TradeAccountType.LotScale);
			// The decimal constructor gives 1 divided by 10 to the power ValueScale-1, e.g.
			// PriceScale 5 gives 0.0001. PriceScale must be at least 1, since 0 would cast to a
			// scale byte of 255, which the constructor rejects.
			Increment = new decimal(1, 0, 0, false, (byte)(ValueScale - 1));
			VolumeIncrement = account.TradeAccountType.StepLotChange;
			PositionInfo = positionInfo;
			this.currentPrice = currentPrice;
			Position = position;
			this.instrument = instrument;
			this.account = account;
			// Price and volume are written to the fields directly, so no setter validation runs
			// before the instrument, the account and the Old values are in place.
			price = position.OpenPrice;
			volume = position.Lots;
			OldValue = position.OpenPrice;
			// The nullable stop loss collapses to 0.0 on the false branch of
			// ActivatorTreeFunctionType.FreeDatabase; an old level of 0 is later left unshifted.
			double? positionStopLoss = position.StopLoss;
			double d;
			if (!ActivatorTreeFunctionType.FreeDatabase(ref positionStopLoss))
			{
				d = 0.0;
			}
			else
			{
				d = (double)ControlInvokerFunctionType.FreeDatabase(ref positionStopLoss);
			}
			OldStopLoss = d;
			double? positionTakeProfit = position.TakeProfit;
			double d2;
			if (!ActivatorTreeFunctionType.FreeDatabase(ref positionTakeProfit))
			{
				d2 = 0.0;
			}
			else
			{
				d2 = (double)ControlInvokerFunctionType.FreeDatabase(ref positionTakeProfit);
			}
			OldTakeProfit = d2;
			OldVolume = position.Lots;
			// Set through the setter once the state is complete, so its ValidateAll runs unless
			// PathStackClientScope.FreeDatabase judges the value equal to the open price.
			Value = value;
			// Old levels shift by difference unless MenuLayoutFunctionType.FreeDatabase of them is
			// below double.Epsilon; e.g. old stop 1.2 with difference 0.05 gives 1.25, while an
			// old stop of 0 stays 0.
			double num = (MenuLayoutFunctionType.FreeDatabase(OldStopLoss - 0.0) < double.Epsilon) ? OldStopLoss : (OldStopLoss + difference);
			double num2 = (MenuLayoutFunctionType.FreeDatabase(OldTakeProfit - 0.0) < double.Epsilon) ? OldTakeProfit : (OldTakeProfit + difference);
			// LimitedRisk accounts ignore the shifted stop and start from GetInitialStopLoss. That
			// path casts the account to Model.Client.IpammAccount, so such accounts must be of
			// that type or the cast throws.
			stopLoss = ((account.Category != AccountCategory.LimitedRisk) ? XmlFileStackFunctionType.FreeDatabase(num) : GetInitialStopLoss());
			takeProfit = XmlFileStackFunctionType.FreeDatabase(num2);
			Difference = difference;
			// Runs last so every error reflects the final constructed values; the constructor does
			// not check Volume, which is first checked on its next change.
			ValidateAll();
		}

		public double Value
		{
			get
			{
				return price;
			}
			set
			{
				if (PathStackClientScope.FreeDatabase(ref value, price))
				{
					return;
				}
				price = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21935));
				ValidateAll();
			}
		}

		public decimal StopLoss
		{
			get
			{
				return stopLoss;
			}
			set
			{
				if (ProjectResolverFunctionType.FreeDatabase(ref value, stopLoss))
				{
					return;
				}
				// The test uses the stored stopLoss, not the incoming value. If the stored level
				// is below the price step, the new value is combined with Value through
				// TemplateResolverFunctionType.FreeDatabase; otherwise it is stored as given.
				stopLoss = (IsBelowPriceStep(stopLoss) ? TemplateResolverFunctionType.FreeDatabase(XmlFileStackFunctionType.FreeDatabase(Value), value) : value);
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21946));
				// Its own check runs first, then the whole-order unchanged check, because changing
				// one level can make the order identical to the position.
				ValidateStopLoss();
				ValidateChanges();
			}
		}

		public decimal TakeProfit
		{
			get
			{
				return takeProfit;
			}
			set
			{
				if (ProjectResolverFunctionType.FreeDatabase(ref value, takeProfit))
				{
					return;
				}
				takeProfit = (IsBelowPriceStep(takeProfit) ? TemplateResolverFunctionType.FreeDatabase(XmlFileStackFunctionType.FreeDatabase(Value), value) : value);
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21963));
				ValidateTakeProfit();
				ValidateChanges();
			}
		}

		public decimal Volume
		{
			get
			{
				return volume;
			}
			set
			{
				if (ProjectResolverFunctionType.FreeDatabase(ref value, volume))
				{
					return;
				}
				volume = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21984));
				// ValidateChanges compares only stop, take and price, so a change of volume alone
				// leaves the unchanged error as it was.
				ValidateVolume();
			}
		}

		public double Difference
		{
			get
			{
				return difference;
			}
			// Assigned only in the constructor; it records the shift applied to the old stop and
			// take levels.
			private set
			{
				difference = value;
			}
		}

		public double OldValue
		{
			get
			{
				return oldValue;
			}
			private set
			{
				oldValue = value;
			}
		}

		public double OldStopLoss
		{
			get
			{
				return oldStopLoss;
			}
			private set
			{
				oldStopLoss = value;
			}
		}

		public double OldTakeProfit
		{
			get
			{
				return oldTakeProfit;
			}
			private set
			{
				oldTakeProfit = value;
			}
		}

		public decimal OldVolume
		{
			get
			{
				return oldVolume;
			}
			private set
			{
				oldVolume = value;
			}
		}

		public double CurrentPrice
		{
			get
			{
				return currentPrice;
			}
			set
			{
				if (PathStackClientScope.FreeDatabase(ref value, currentPrice))
				{
					return;
				}
				currentPrice = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21997));
				// Only the price check depends on the current market price, so a new CurrentPrice
				// re-runs ValidateValue alone.
				ValidateValue();
			}
		}

		public int ValueScale
		{
			get
			{
				return valueScale;
			}
			private set
			{
				valueScale = value;
			}
		}

		public string ValueFormat
		{
			get
			{
				return valueFormat;
			}
			private set
			{
				valueFormat = value;
			}
		}

		public string VolumeFormat
		{
			get
			{
				return volumeFormat;
			}
			private set
			{
				volumeFormat = value;
			}
		}

		public decimal Increment
		{
			get
			{
				return increment;
			}
			private set
			{
				increment = value;
			}
		}

		public decimal VolumeIncrement
		{
			get
			{
				return volumeIncrement;
			}
			private set
			{
				volumeIncrement = value;
			}
		}

		public string PositionInfo
		{
			get
			{
				return positionInfo;
			}
			private set
			{
				positionInfo = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22022));
			}
		}

		public Model.Client.ClientPosition Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22047));
			}
		}

		public Model.Instrument Instrument
		{
			get
			{
				return instrument;
			}
		}

		/// <summary>
		/// Runs the three per-level checks first, then the combined unchanged check.
		/// </summary>
		private void ValidateAll()
		{
			ValidateValue();
			ValidateStopLoss();
			ValidateTakeProfit();
			ValidateChanges();
		}

		/// <summary>
		/// Adds its error when the rounded stop loss, take profit and price all match the position.
		/// Each level is rounded through OrderPriceRounding.FreeComponent with PricePower and
		/// PriceScale, and ActivatorTreeFunctionType.FreeDatabase must also agree on both sides.
		/// The checks short-circuit, so a differing stop loss skips the rest.
		/// </summary>
		private void ValidateChanges()
		{
			bool unchanged = false;
			double? newStopLoss = Model.Client.OrderPriceRounding.FreeComponent((double)AssistantOptionsClientScope.FreeDatabase(StopLoss), instrument.PricePower, instrument.PriceScale);
			double? positionStopLoss = Position.StopLoss;
			if ((double)ControlInvokerFunctionType.FreeDatabase(ref newStopLoss) == (double)ControlInvokerFunctionType.FreeDatabase(ref positionStopLoss) && ActivatorTreeFunctionType.FreeDatabase(ref newStopLoss) == ActivatorTreeFunctionType.FreeDatabase(ref positionStopLoss))
			{
				double? newTakeProfit = Model.Client.OrderPriceRounding.FreeComponent((double)AssistantOptionsClientScope.FreeDatabase(TakeProfit), instrument.PricePower, instrument.PriceScale);
				double? positionTakeProfit = Position.TakeProfit;
				if ((double)ControlInvokerFunctionType.FreeDatabase(ref newTakeProfit) == (double)ControlInvokerFunctionType.FreeDatabase(ref positionTakeProfit) && ActivatorTreeFunctionType.FreeDatabase(ref newTakeProfit) == ActivatorTreeFunctionType.FreeDatabase(ref positionTakeProfit))
				{
					double? newValue = Model.Client.OrderPriceRounding.FreeComponent(Value, instrument.PricePower, instrument.PriceScale);
					double openPrice = Position.OpenPrice;
					unchanged = (double)ControlInvokerFunctionType.FreeDatabase(ref newValue) == openPrice && ActivatorTreeFunctionType.FreeDatabase(ref newValue);
				}
			}
			if (unchanged)
			{
				errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(22064), (object)ControlOptionsClientScope.FreeDatabase(22095), (string)null);
			}
			else
			{
				errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(22064), (object)ControlOptionsClientScope.FreeDatabase(22095));
			}
			RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(22064));
		}

		private void ValidateValue()
		{
			string internationalValueInvalid = Resources.Dialogs_OrderInstallation_Modification_Errors_InvalidValue;
			bool flag = true;
			// The value counts as an error by default. It is cleared only when
			// OrderPriceChecks.FreeComponent accepts Value against CurrentPrice, the execution
			// rule, the freeze level and PricePower, Value is not negative, and
			// ActivatorTreeFunctionType.FreeDatabase holds for the rounded result.
			if (Model.OrderPriceChecks.FreeComponent(Value, CurrentPrice, Position.ExecutionRule, account.TradeAccountType.FreezeLevel, instrument.PricePower) && !(Value < 0.0))
			{
				double? roundedValue = Model.Client.OrderPriceRounding.FreeComponent(Value, instrument.PricePower, instrument.PriceScale);
				flag = !ActivatorTreeFunctionType.FreeDatabase(ref roundedValue);
			}
			if (flag)
			{
				errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(21935), (object)internationalValueInvalid, (string)null);
			}
			else
			{
				errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(21935), (object)internationalValueInvalid);
			}
			RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(21935));
		}

		private void ValidateStopLoss()
		{
			string internationalValueInvalid = Resources.Dialogs_OrderInstallation_Modification_Errors_InvalidValue;
			bool flag = false;
			// A stop below the price step counts as not set and skips the distance check against
			// Value.
			if (!IsBelowPriceStep(StopLoss))
			{
				flag = !Model.OrderPriceChecks.FreeDatabase((double)AssistantOptionsClientScope.FreeDatabase(StopLoss), Value, Position.ExecutionRule, account.TradeAccountType.FreezeLevel, instrument.PricePower);
			}
			// LimitedRisk adds a second test, flag2, which fails the field when it ends up false.
			if (account.Category == AccountCategory.LimitedRisk)
			{
				bool flag2 = true;
				double? minStopLoss = ((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)Position).MinStopLoss;
				if (ActivatorTreeFunctionType.FreeDatabase(ref minStopLoss))
				{
					flag2 = Model.TradeMath.IsEntryTriggered((double)AssistantOptionsClientScope.FreeDatabase(StopLoss), minStopLoss, GarsaVik.Model.Trade.ExecutionRuleExtensions.IsBuy(Position.ExecutionRule));
				}
				// Only when Value has moved from the open price by more than double.Epsilon is the
				// account minimum consulted; if it yields a value, it replaces the MinStopLoss
				// result.
				if (MenuLayoutFunctionType.FreeDatabase(Position.OpenPrice - Value) > double.Epsilon)
				{
					int? num = ((Model.Client.IpammAccount)(object)account).GetMinStopLoss(((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)Position).UnregisterPartition);
					if (ActionInfoClientScope.FreeDatabase(ref num))
					{
						int? num2 = num;
						// Distance in points, truncated to int; e.g. Value 1.5, stop 1.4 and
						// PricePower 100 give 10. It passes when the account minimum, read via
						// PluginContextClientScope, is at least 10.
						int num3 = (int)MenuLayoutFunctionType.FreeDatabase((Value - (double)AssistantOptionsClientScope.FreeDatabase(StopLoss)) * instrument.PricePower);
						flag2 = (PluginContextClientScope.FreeDatabase(ref num2) >= num3 && ActionInfoClientScope.FreeDatabase(ref num2));
					}
				}
				flag = (flag || !flag2);
			}
			if (flag)
			{
				errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(21946), (object)internationalValueInvalid, (string)null);
			}
			else
			{
				errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(21946), (object)internationalValueInvalid);
			}
			RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(21946));
		}

		private void ValidateTakeProfit()
		{
			string internationalValueInvalid = Resources.Dialogs_OrderInstallation_Modification_Errors_InvalidValue;
			bool flag = false;
			if (!IsBelowPriceStep(TakeProfit))
			{
				// Same skip rule as the stop loss, but the check goes through
				// OrderPriceChecks.ClearSymbol, and no LimitedRisk rule applies.
				flag = !Model.OrderPriceChecks.ClearSymbol((double)AssistantOptionsClientScope.FreeDatabase(TakeProfit), Value, Position.ExecutionRule, account.TradeAccountType.FreezeLevel, instrument.PricePower);
			}
			if (flag)
			{
				errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(21963), (object)internationalValueInvalid, (string)null);
			}
			else
			{
				errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(21963), (object)internationalValueInvalid);
			}
			RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(21963));
		}

		private void ValidateVolume()
		{
			string internationalValueInvalid = Resources.Dialogs_OrderInstallation_Modification_Errors_InvalidValue;
			bool flag;
			// The nested branches amount to one OR. The volume is an error when
			// VectorCollectionFunctionType or PcitureEditorFunctionType holds against 0,
			// PathLayoutFunctionType holds against MaxLot, or VectorCollectionFunctionType holds
			// against MinLot.
			if (!VectorCollectionFunctionType.FreeDatabase(Volume, new decimal(0)))
			{
				flag = PcitureEditorFunctionType.FreeDatabase(Volume, new decimal(0));
			}
			else
			{
				flag = true;
			}
			bool flag2;
			if (!flag)
			{
				flag2 = PathLayoutFunctionType.FreeDatabase(Volume, account.TradeAccountType.MaxLot);
			}
			else
			{
				flag2 = true;
			}
			bool flag3;
			if (!flag2)
			{
				flag3 = VectorCollectionFunctionType.FreeDatabase(Volume, account.TradeAccountType.MinLot);
			}
			else
			{
				flag3 = true;
			}
			bool flag4 = flag3;
			if (flag4)
			{
				errorsHelper.AddError(ControlOptionsClientScope.FreeDatabase(21984), (object)internationalValueInvalid, (string)null);
			}
			else
			{
				errorsHelper.RemoveError(ControlOptionsClientScope.FreeDatabase(21984), (object)internationalValueInvalid);
			}
			RaiseErrorsChanged(ControlOptionsClientScope.FreeDatabase(21984));
		}

		private bool IsBelowPriceStep(decimal price)
		{
			return VectorCollectionFunctionType.FreeDatabase(price, minPriceStep);
		}

		/// <summary>
		/// Falls back to OldStopLoss when the price has not moved beyond double.Epsilon or the
		/// account gives no minimum. Otherwise it places the stop that many points from Value,
		/// below it for a buy and above it otherwise. For example, Value 1.5, PricePower 100 and a
		/// minimum of 10 give 140 / 100 = 1.4 for a buy.
		/// </summary>
		private decimal GetInitialStopLoss()
		{
			if (MenuLayoutFunctionType.FreeDatabase(Position.OpenPrice - Value) > double.Epsilon)
			{
				int? num = ((Model.Client.IpammAccount)(object)account).GetMinStopLoss(((Model.StoreLayoutFunctionType<Model.Client.PositionOrder>)Position).UnregisterPartition);
				if (ActionInfoClientScope.FreeDatabase(ref num))
				{
					double num2 = Value * instrument.PricePower + DeviceLoaderClientScope.FreeDatabase(ref num);
					if (GarsaVik.Model.Trade.ExecutionRuleExtensions.IsBuy(Position.ExecutionRule))
					{
						num2 = Value * instrument.PricePower - DeviceLoaderClientScope.FreeDatabase(ref num);
					}
					return XmlFileStackFunctionType.FreeDatabase(num2 / instrument.PricePower);
				}
			}
			return XmlFileStackFunctionType.FreeDatabase(OldStopLoss);
		}

		public IEnumerable GetErrors(string propertyName)
		{
			return errorsHelper.GetErrors(propertyName);
		}

		public bool HasErrors
		{
			get
			{
				return errorsHelper.HasErrors;
			}
		}

		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		/// <summary>
		/// Raises ErrorsChanged, then a property notice under a fixed key, and does both only when
		/// ErrorsChanged has a subscriber.
		/// </summary>
		public void RaiseErrorsChanged([CallerMemberName] string propertyName = null)
		{
			EventHandler<DataErrorsChangedEventArgs> errorsChanged = this.ErrorsChanged;
			if (errorsChanged != null)
			{
				PartitionContextClientScope.FreeDatabase(errorsChanged, this, FunctionInfoClientScope.FreeDatabase(propertyName));
				OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20141));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				StreamTokenClientScope.FreeDatabase(propertyChanged, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
			}
		}
	}
}
