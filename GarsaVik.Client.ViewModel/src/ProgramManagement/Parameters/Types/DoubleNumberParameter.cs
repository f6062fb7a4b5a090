/*
 * Holds a floating-point program parameter that can take part in optimization runs. The
 * constructor fills in the settings that the model leaves unset: a two-decimal format and the full
 * double range. GetStatesForOptimization expands the parameter into stepped values up to
 * OptimizationStop, or returns only the current value when it is not being optimized.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;

	using Model.Programming;


	public sealed class DoubleNumberParameter : ValueTypeParameter<double>
	{

		public DoubleNumberParameter(Parameter model)
			: base(model, true)
		{
			if (String.IsNullOrEmpty(Mask))
			{
				Mask = "F2";
			}
			if (MinValue == null)
			{
				MinValue = Double.MinValue;
			}
			if (MaxValue == null)
			{
				MaxValue = Double.MaxValue;
			}
		}

		#region Реализация абстрактных методов ValueTypeParameter<T>

		protected override bool CheckToleranceValue(double value, double targetValue)
		{
			// Values that differ by no more than double.Epsilon count as unchanged.
			return Math.Abs(targetValue - value) > Double.Epsilon;
		}

		protected override string ToStringValue()
		{
			return Value.ToString(Mask);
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

			// With nullable operands the comparison is false when OptimizationStop is null.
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
					var startState = ((Model.Client.DataAccess.IStateful<Model.Client.DataAccess.OptimizationParameterState<double>>)this).GetState();
					var states = new System.Collections.Generic.List<Model.Client.DataAccess.OptimizationParameterState<double>>() { startState };


					// Each state is cloned from the previous one and advanced by one step; for
					// example value 1.0, increment 0.5 and stop 2.0 give 1.0, 1.5 and 2.0. The
					// positive-increment test keeps the loop from running forever.
					while (startState.Increment.Value > 0 && startState.Value + startState.Increment.Value <= OptimizationStop.Value)
					{
						var state = (Model.Client.DataAccess.OptimizationParameterState<double>)startState.Clone();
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
