/*
 * Keeps a decimal lot-size parameter inside the range of the lot list that UITradeHelper supplies,
 * taking the list's first entry as the lowest lot and its last entry as the highest. The setter
 * clamps the incoming value and also narrows MinValue and MaxValue to that range. The getter
 * clamps again, because the list is read fresh on each access and may have changed. An empty list
 * turns all clamping off. For optimization, the current value is expanded into a run of states
 * stepped by Increment.
 */
using System.Collections.Generic;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming;
using System.Collections.ObjectModel;
using System.Linq;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
    public sealed class LotsParameter : ValueTypeParameter<decimal>
    {
        /// <summary>
        /// Fills defaults only where the model left a gap: a two-decimal mask, a step of 1 and an
        /// unbounded decimal range, which the setter later narrows to the lot list.
        /// </summary>
        public LotsParameter(Parameter model) : base(model, false)
        {
            if (string.IsNullOrEmpty(Mask))
            {
                Mask = "F2";
            }
            if (Increment == null)
            {
                Increment = 1;
            }
            if (MinValue == null)
            {
                MinValue = decimal.MinValue;
            }
            if (MaxValue == null)
            {
                MaxValue = decimal.MaxValue;
            }
        }

        private decimal MinLot { get; set; }

        private decimal MaxLot { get; set; }
        /// <summary>
        /// Calls the helper on every read rather than keeping a copy.
        /// </summary>
        public ReadOnlyCollection<decimal> LotsList
        {
            get { return UITradeHelper.GetLotListForParameters(); }
        }

        public override decimal Value
        {
            get
            {
                // Example: with lots from 0.01 to 100, a stored 250 reads back as 100 and a stored
                // 0.005 reads back as 0.01.
                if (LotsList.Count == 0)
                    return base.Value;
                if (base.Value < LotsList.FirstOrDefault())
                    return LotsList.FirstOrDefault();
                if (base.Value > LotsList.LastOrDefault())
                    return LotsList.LastOrDefault();

                return base.Value;
            }
            set
            {
                MaxLot = LotsList.LastOrDefault();
                MinLot = LotsList.FirstOrDefault();

                // An empty list gives 0 for both ends through the defaults, so the value is stored
                // unclamped.
                if ((MaxLot == 0) && (MinLot == 0))
                {
                    base.Value = value;
                    return;
                }
                if (MaxLot != 0 && MinValue != null && MinValue < MinLot)
                    MinValue = MinLot;
                if (MaxLot != 0 && MaxValue != null && MaxValue > MaxLot)
                    MaxValue = MaxLot;

                base.Value = (value < MinLot) ? MinLot : (value > MaxLot) ? MaxLot : value;
            }
        }

        protected override string ToStringValue()
        {
            return Value.ToString(Mask);
        }

        internal override object[] GetStatesForOptimization()
        {
            if (IsUsedInOptimization && IsCheckedInOptimization && CanBeIncreased() && OptimizationStop != null)
            {
                var parameterState = ((IStateful<OptimizationParameterState<decimal>>)this).GetState();
                var pStates = new List<OptimizationParameterState<decimal>> { parameterState };

                // Steps stay strictly below the stop: value 1, increment 0.5 and stop 2.5 give the
                // states 1, 1.5 and 2.
                while (parameterState.Value + parameterState.Increment.Value < OptimizationStop.Value)
                {
                    var paramState = (OptimizationParameterState<decimal>)parameterState.Clone();
                    paramState.Value = paramState.Value + paramState.Increment.Value;

                    pStates.Add(paramState);

                    parameterState = paramState;
                }

                return pStates.ToArray();
            }
            // When the parameter is not being optimized, only the current clamped value is
            // returned.
            return new object[] { Value };
        }
    }
}
