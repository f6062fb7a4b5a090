using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers
{
	/// <summary>
	/// Extension methods that add or remove one error message per rule on a
	/// NotifyDataErrorInfoHelper; each rule clears its own message when it passes.
	/// </summary>
	public static class StopsHelper
	{
		/// <summary>
		/// Validates Stops In Pips.
		/// </summary>
		/// <param name="errors">The errors.</param>
		/// <param name="account">The trading account.</param>
		/// <param name="value">Value of Stops in pips.</param>
		/// <param name="isSl">For SL if true(TP if false)</param>
		/// <param name="propName">Name of the property.</param>
		/// <param name="errorsGroup">The errors group.</param>
		/// <param name="allowZero">if set to <c>true</c> [allow zero].</param>
		public static void ValidateStopsInPips(this NotifyDataErrorInfoHelper errors, TradeAccount account, int value, bool isSl, string propName, string errorsGroup = null, bool allowZero = false)
		{
			if (account == null)
			{
				return;
			}

			// Stops at or inside the freeze level are rejected. Zero counts as inside unless
			// allowZero is set, in which case zero means no stop.
			var freezeLevel = account.TradeAccountType.FreezeLevel;
			var freezeLevelErrorMsg = string.Format(Resources.StopsHelper_Pips_Error_FreezeLevel, freezeLevel);
			if (((value >= 0 && !allowZero) || (value > 0 && allowZero)) && value <= freezeLevel)
			{
				errors.AddError(propName, freezeLevelErrorMsg, errorsGroup);
			}
			else
			{
				errors.RemoveError(propName, freezeLevelErrorMsg);
			}
			// The SL or TP label is fixed English text and is not localized.
			var negativeValueErrorMsg = string.Format(Resources.StopsHelper_Pips_Error_Less_Zero, isSl ? "Stop Loss" : "Take Profit");
			if (value < 0)
			{
				errors.AddError(propName, negativeValueErrorMsg, errorsGroup);
			}
			else
			{
				errors.RemoveError(propName, negativeValueErrorMsg);
			}
		}
		
		/// <summary>
		/// Validates iPAMM stop loss in pips.
		/// </summary>
		/// <param name="errors">The errors.</param>
		/// <param name="value">The value.</param>
		/// <param name="iPammStopLossInPips">The i pamm stop loss in pips.</param>
		/// <param name="propName">Name of the property.</param>
		/// <param name="errorsGroup">The errors group.</param>
		public static void ValidateIpammStopLossInPips(this NotifyDataErrorInfoHelper errors, int value, int? iPammStopLossInPips, string propName, string errorsGroup = null)
		{
			// With no iPAMM limit nothing is checked, and errors added by earlier calls stay in
			// place.
			if (!iPammStopLossInPips.HasValue)
			{
				return;
			}

			var errorMessage = ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossGreaterThenAllowableIpammStopLoss;
			if (value > iPammStopLossInPips.Value)
			{
				errors.AddError(propName, errorMessage, errorsGroup);
			}
			else
			{
				errors.RemoveError(propName, errorMessage);
			}

			var errorMessage2 = ResourcesOrderManagement.BaseOperationOrderViewModel_Zero_StopLoss;
			// On iPAMM a zero stop loss is an error, added alongside the limit check.
			if (value == 0)
			{
				errors.AddError(propName, errorMessage2, errorsGroup);
			}
			else
			{
				errors.RemoveError(propName, errorMessage2);
			}
		}

		/// <summary>
		/// Validates iPAMM stop loss in price.
		/// </summary>
		/// <param name="errors">The errors.</param>
		/// <param name="value">The value.</param>
		/// <param name="iPammStopLossInPrice">The i pamm stop loss in price.</param>
		/// <param name="isBuy">if set to <c>true</c> [is operation buy].</param>
		/// <param name="propName">Name of the property.</param>
		/// <param name="errorsGroup">The errors group.</param>
		public static void ValidateIpammStopLossInPrice(this NotifyDataErrorInfoHelper errors, double value, double? iPammStopLossInPrice, bool isBuy, string propName, string errorsGroup = null)
		{
			if (!iPammStopLossInPrice.HasValue)
			{
				return;
			}

			var errorMessage = string.Format(ResourcesOrderManagement.BaseOperationOrderViewModel_StopLossGreaterThenAllowableIpammStopLoss);
			// Only buy orders are checked; for sell an error added earlier is never removed here.
			if (isBuy)
			{
				if (value > 0 && value > iPammStopLossInPrice.Value)
				{
					errors.AddError(propName, errorMessage, errorsGroup);
				}
				else
				{
					errors.RemoveError(propName, errorMessage);
				}
			}
		}
	}
}
