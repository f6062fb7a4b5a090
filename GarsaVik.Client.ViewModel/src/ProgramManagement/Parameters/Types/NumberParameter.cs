/*
 * Holds an integer program parameter that can take part in optimization runs. Settings that the
 * model leaves unset default to the "D" format and the full int range. When the parameter is
 * optimized, GetStatesForOptimization returns one cloned state per step from the current value up
 * to OptimizationStop; otherwise it returns only the current value.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;
	using System.Globalization;

	using Model.Programming;


	public sealed class NumberParameter : ValueTypeParameter<int>
	{

		public NumberParameter(Parameter model)
			: base(model, true)
		{
			if (String.IsNullOrEmpty(Mask))
			{
				Mask = "D";
			}
			if (MinValue == null)
			{
				MinValue = int.MinValue;
			}
			if (MaxValue == null)
			{
				MaxValue = int.MaxValue;
			}
		}

		#region Реализация абстрактных методов ValueTypeParameter<T>

		protected override bool CheckToleranceValue(int value, int targetValue)
		{
			// Integers are compared exactly, with no tolerance.
			return value != targetValue;
		}

		protected override string ToStringValue()
		{
			// The text form uses the invariant culture and does not use Mask.
			return Value.ToString(CultureInfo.InvariantCulture);
		}

		#endregion

		#region Реализация IOptimizationParameters
		

		public override Boolean CanBeIncreased()
		{
			if (Increment == null)
			{
				return false;
			}
			var i = Value + Increment;

			// A null OptimizationStop makes the lifted comparison false, so the parameter cannot
			// be increased.
			return i <= OptimizationStop && i != null; 
		}

		public override void IncrementOptimizationParameter()
		{
			if (Increment != null)
			{
				Value += Increment.Value;
			}
		}
		#endregion

		#region Методы
		internal override object[] GetStatesForOptimization()
		{
			if (IsUsedInOptimization
				&& IsCheckedInOptimization
				&& CanBeIncreased()
				&& OptimizationStop != null)
			{
				var startState = ((Model.Client.DataAccess.IStateful<Model.Client.DataAccess.OptimizationParameterState<int>>)this).GetState();

				var states = new System.Collections.Generic.List<Model.Client.DataAccess.OptimizationParameterState<int>>() { startState };


				// The sum is taken as long so that it cannot wrap near int.MaxValue.
				while (startState.Increment.Value > 0
					&& (long)startState.Value + startState.Increment.Value <= OptimizationStop.Value)
				{
					// For example, value 10, increment 5 and stop 22 give 10, 15 and 20; the next
					// sum, 25, is past the stop.
					var state = (Model.Client.DataAccess.OptimizationParameterState<int>)startState.Clone();
					state.Value += state.Increment.Value;
					states.Add(state);
					startState = state;
				}

				return states.ToArray();
			}

			return new object[] { Value };
		}

		#endregion
	}
}
