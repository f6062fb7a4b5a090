/*
 * Wraps a numeric program parameter model so it can be edited and swept during optimisation. The
 * constructor and each state restore run InitParameter. It copies the mask, limits and increment
 * from the model into view-model properties, then clamps the model value into [MinValue, MaxValue]
 * and stores it through the Value setter. The setter keeps a value only when the subclass
 * tolerance check passes and the value lies within OptimizationMinValue..OptimizationMaxValue; it
 * then passes the value to SetValue. State moves in two shapes: ParameterState, which goes through
 * the model, and OptimizationParameterState<T>, which adds the optimisation start, stop, step and
 * limits. The decimal and float subclasses turn a checked parameter into one state per step, from
 * the current value up to OptimizationStop.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using DevExpress.Xpf.Editors;

    using GarsaVik.Model.Client.DataAccess;
    using GarsaVik.Model.Programming;

    /// <summary>
    /// Параметр, хранящий в себе числовое значение
    /// </summary>
    /// <typeparam name="T">Исчисляемый тип данных</typeparam>
    public abstract class ValueTypeParameter<T> : ParameterViewModel, IStateful<ParameterState>, IStateful<OptimizationParameterState<T>>
        where T : struct, IComparable<T>
    {
        /// <summary>
        /// Backing value, written only by the Value setter, so every stored value has passed its
        /// checks; InitParameter reads it directly to seed both start fields.
        /// </summary>
        private T _value;

        /// <summary>
        /// Start used when the parameter is not checked for optimisation (see Start). It is set
        /// together with _optimizationStart from the model value or from DefaultValue.
        /// </summary>
        private T? _optimizationCustomStart;

        private T? _optimizationStart;

        private T? _optimizationIncrement;

        private T? _optimizationStop;

        /// <summary>
        /// Lower and upper bounds for the Value setter. InitParameter copies them from MinValue and
        /// MaxValue only when the model supplies those, so after construction they stay null if the
        /// model has no limits.
        /// </summary>
        private T? _optimizationMinValue;

        private T? _optimizationMaxValue;

        /// <summary>
        /// Subclasses format Value with Mask.
        /// </summary>
        protected abstract string ToStringValue();

        private MaskType _maskType = MaskType.Numeric;

        public ValueTypeParameter(Parameter model, bool isUsedInOptimization = false) : base(model, isUsedInOptimization)
        {
            InitParameter(model);
        }

        /// <summary>
        /// Order matters: the limits are copied before Value is assigned, so GetToleranceValue
        /// clamps against them and the setter's range check sees the same bounds. Each block runs
        /// only for a non-null model field; an absent field leaves the current property as it was.
        /// </summary>
        private void InitParameter(Parameter model)
        {
            Mask = model.Mask;

            if (model.MinValue != null)
            {
                // The model's boxed limit is converted to T; a value that fails conversion becomes
                // default(T), which is zero.
                MinValue = ValueOrDefault((object)model.MinValue, default(T));
                _optimizationMinValue = MinValue;
            }

            if (model.MaxValue != null)
            {
                MaxValue = ValueOrDefault((object)model.MaxValue, default(T));
                _optimizationMaxValue = MaxValue;
            }

            if (model.Increment != null)
            {
                Increment = ValueOrDefault(model.Increment, default(T));
                _optimizationIncrement = Increment;
            }

            if (model.Value != null)
            {
                // Example: min 1, max 10 and model value 15 store 10. Both start fields then copy
                // _value, which keeps its previous content if the setter rejected the assignment.
                Value = GetToleranceValue(model);
                _optimizationCustomStart = _value;
                _optimizationStart = _value;
            }
        }

        /// <summary>
        /// Returns the model value clamped to the limits, checking the minimum first; for example,
        /// min 1 and value -3 give 1. The dynamic variables supply the &lt; and &gt; operators that
        /// the IComparable&lt;T&gt; constraint lacks. Model.Value must box exactly T, or the
        /// unboxing cast throws InvalidCastException.
        /// </summary>
        private T GetToleranceValue(Parameter model)
        {
            dynamic modelValue = (T)model.Value;

            if (MinValue != null)
            {
                dynamic minValue = MinValue.Value;

                if (minValue > modelValue)
                {
                    return minValue;
                }
            }

            if (MaxValue != null)
            {
                dynamic maxValue = MaxValue.Value;

                if (maxValue < modelValue)
                {
                    return maxValue;
                }
            }

            return (T)model.Value;
        }

        protected override void InitializeOptimizationParameters(Parameter parameter)
        {
            // The chained assignment sets OptimizationCustomStart first and then
            // OptimizationStart, and each raises its own change. Model.DefaultValue must box
            // exactly T.
            OptimizationStart = OptimizationCustomStart = (T)parameter.DefaultValue; 
        }

        /// <summary>
        /// The argument must be a ValueTypeParameter&lt;T&gt; of the same T. SetState and
        /// InitParameter reload the limits and reset both starts from the model. The optimisation
        /// fields are therefore copied from the other parameter afterwards so they are not
        /// overwritten. The optimisation min and max are not copied; they come from this model.
        /// </summary>
        public override void SynchronizeOptimizationParameters(ParameterViewModel parameter)
        {
            var param = parameter as ValueTypeParameter<T>;

            SetState(param.GetState());
            InitParameter(Model);

            OptimizationCustomStart = param.OptimizationCustomStart;
            OptimizationIncrement = param.OptimizationIncrement;
            OptimizationStart = param.OptimizationStart;
            OptimizationStop = param.OptimizationStop;
            IsCheckedInOptimization = param.IsCheckedInOptimization;
        }

        public override void ToDefaultSettings()
        {
            // When the parameter is checked, the reset returns to OptimizationStart, which must
            // hold a value or .Value throws InvalidOperationException.
            if (IsCheckedInOptimization)
            {
                Value = OptimizationStart.Value;
            }
            else
            {
                base.ToDefaultSettings();
            }
        }

        /// <summary>
        /// Copied from the model in InitParameter. The subclasses fall back to "F2" (fixed point,
        /// two decimals) and format Value with it in ToStringValue.
        /// </summary>
        public string Mask { get; set; }

        public MaskType MaskType
        {
            get
            {
                return _maskType;
            }
            set
            {
                if (value == _maskType)
                {
                    return;
                }

                _maskType = value;
                OnPropertyChanged("MaskType");
            }
        }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        public T? MinValue { get; set; }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public T? MaxValue { get; set; }

        /// <summary>
        /// Инкремент
        /// </summary>
        public T? Increment { get; set; }

        /// <summary>
        /// Значение, хранимое параметром
        /// </summary>
        public virtual T Value 
        {
            get
            {
                return _value;
            }
            set
            {
                // The value is stored only when the tolerance check passes and it lies within the
                // optimisation limits; it is rejected if either check fails. With the base
                // CheckToleranceValue always returning true, only the limit check applies.
                if (!CheckToleranceValue(_value, value) || !CheckValidValue(value))
                {
                    return;
                }

                _value = value;
                // The accepted value is handed to SetValue before the change is raised, so
                // listeners see the stored value.
                SetValue(_value);

                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Upper bound for the Value setter. InitParameter sets it from MaxValue, and an
        /// optimisation state can replace it.
        /// </summary>
        public T? OptimizationMaxValue
        {
            get
            {
                return _optimizationMaxValue;
            }
            set
            {
                _optimizationMaxValue = value;
                OnPropertyChanged("OptimizationMaxValue");
            }
        }

        public T? OptimizationMinValue
        {
            get
            {
                return _optimizationMinValue;
            }
            set
            {
                _optimizationMinValue = value;
                OnPropertyChanged("OptimizationMinValue");
            }
        }

        public T? OptimizationCustomStart
        {
            get
            {
                return _optimizationCustomStart;
            }
            set
            {
                _optimizationCustomStart = value;
                OnPropertyChanged("OptimizationCustomStart");
            }
        }

        /// <summary>
        /// Start of the sweep when the parameter is checked for optimisation; ToDefaultSettings and
        /// Start read it.
        /// </summary>
        public T? OptimizationStart
        {
            get
            {
                return _optimizationStart;
            }
            set
            {
                _optimizationStart = value;
                OnPropertyChanged(OptimizationStartConst);
            }
        }

        public T? OptimizationIncrement
        {
            get
            {
                return _optimizationIncrement;
            }
            set
            {
                // Raises the name that ParameterViewModelPropertyChanged matches to copy the step
                // into Increment.
                _optimizationIncrement = value;
                OnPropertyChanged(OptimizationIncrementConst);
            }
        }

        public T? OptimizationStop
        {
            get
            {
                return _optimizationStop;
            }
            set
            {
                _optimizationStop = value;
                OnPropertyChanged("OptimizationStop");
            }
        }

        /// <summary>
        /// Picks OptimizationStart when the parameter is checked and OptimizationCustomStart
        /// otherwise; the chosen one must be non-null or .Value throws.
        /// </summary>
        public T Start
        {
            get
            {
                if (IsCheckedInOptimization)
                {
                    return OptimizationStart.Value;
                }

                return OptimizationCustomStart.Value;
            }
        }

        /// <summary>
        /// Accepts a raw T or an OptimizationParameterState&lt;T&gt; and ignores any other type.
        /// Model.Value is written from Value after the setter runs, so a rejected input, such as
        /// one beyond OptimizationMaxValue, writes the unchanged current value back.
        /// </summary>
        public override void InitValue(object value)
        {
            if (value is T)
            {
                Value = (T)value;
                Model.Value = Value;
            }
            else if (value is OptimizationParameterState<T>)
            {
                Value = ((OptimizationParameterState<T>)value).Value;
                Model.Value = Value;
            }
        }

        protected override void ParameterViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps Increment equal to the optimisation step, since CanBeIncreased and the
            // subclass sweeps read Increment; other property names are ignored.
            if (e.PropertyName == OptimizationIncrementConst)
            {
                Increment = OptimizationIncrement;
            }
        }

        /// <summary>
        /// Returns defaultVal for null, for a value equal to default(T1), or when
        /// Convert.ChangeType throws (for example, "abc" to decimal). The equality compares boxed
        /// objects, so a boxed int 0 does not match decimal's default and is converted to 0m.
        /// </summary>
        protected static T1 ValueOrDefault<T1>(object val, T1 defaultVal)
        {
            if (val == null || val.Equals(default(T1)))
            {
                return defaultVal;
            }

            try
            {
                return (T1)Convert.ChangeType(val, typeof(T1));
            }
            catch
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// Same rules, but the fallback is built by GetDefaultValue: a zero-initialised instance
        /// for value types and null for reference types.
        /// </summary>
        protected T1 ValueOrDefault<T1>(object val)
        {
            if (val == null || val.Equals(default(T1)))
            {
                return (T1)GetDefaultValue(typeof(T1));
            }

            try
            {
                return (T1)Convert.ChangeType(val, typeof(T1));
            }
            catch
            {
                return (T1)GetDefaultValue(typeof(T1));
            }
        }

        protected object GetDefaultValue(Type type)
        {
            if (!type.IsValueType)
            {
                return null;
            }

            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// The state is written to the model first and then read back through InitParameter. The
        /// empty property name tells WPF bindings that every property changed.
        /// </summary>
        public override void SetState(ParameterState state)
        {
            ((IStateful<ParameterState>)Model).SetState(state);

            InitParameter(Model);
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// The model's mask is kept when non-null; a null mask is replaced by this view model's
        /// Mask.
        /// </summary>
        public ParameterState GetState()
        {
            var state = ((IStateful<ParameterState>)Model).GetState();
            state.Mask = ValueOrDefault(state.Mask, Mask);

            return state;
        }

        /// <summary>
        /// The base accepts every change; FloatNumberParameter overrides this check.
        /// </summary>
        protected virtual bool CheckToleranceValue(T value, T targetValue)
        {
            return true;
        }

        /// <summary>
        /// A null limit means no bound on that side. Equality with a limit is accepted.
        /// </summary>
        private bool CheckValidValue(T value)
        {
            if (OptimizationMinValue.HasValue && value.CompareTo(OptimizationMinValue.Value) == -1)
            {
                return false;
            }

            if (OptimizationMaxValue.HasValue && value.CompareTo(OptimizationMaxValue.Value) == 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Настройки параметра при использовани в оптимизации
        /// </summary>
        internal override object[] GetStatesForOptimization()
        {
            // A parameter that is not swept, cannot step, or has no MaxValue yields a single-item
            // array holding Value; otherwise this returns null. The subclasses below override this
            // with their own sweep.
            if (!IsUsedInOptimization || !IsCheckedInOptimization || !CanBeIncreased() || !MaxValue.HasValue)
            {
                return new object[] { Value };
            }

            return null;
        }

        internal override int GetStatesCount()
        {
            // Zero unless the parameter is used and checked and start, stop and step are all set;
            // dynamic allows the arithmetic on T.
            if (IsUsedInOptimization && IsCheckedInOptimization && OptimizationIncrement.HasValue && OptimizationStop.HasValue && OptimizationStart.HasValue)
            {
                dynamic optimizationStop = OptimizationStop.Value;
                dynamic optimizationStart = OptimizationStart.Value;
                dynamic optimizationIncrement = OptimizationIncrement.Value;

                // Number of whole increments between start and stop, truncated toward zero, plus
                // the start point itself, as the sweep and the grid both reach the stop. Example:
                // start 1, stop 2, increment 0.25 gives 5. A zero increment gives 0 instead of
                // dividing by zero.
                return optimizationIncrement != 0 ? (int)((optimizationStop - optimizationStart) / optimizationIncrement) + 1 : 0;
            }

            return 0;
        }

        /// <summary>
        /// SetState reloads from the model and resets the optimisation fields first. Value is then
        /// checked against the limits just taken from the model, not the state's, and only after
        /// that do the state's optimisation fields overwrite this object's. The state must
        /// implement IStateful&lt;ParameterState&gt;.
        /// </summary>
        void IStateful<OptimizationParameterState<T>>.SetState(OptimizationParameterState<T> state)
        {
            var stateful = state as IStateful<ParameterState>;
            SetState(stateful.GetState());
            Value = state.Value;

            OptimizationCustomStart = state.OptimizationCustomStart;
            OptimizationIncrement = state.OptimizationIncrement;
            OptimizationMaxValue = state.OptimizationMaxValue;
            OptimizationMinValue = state.OptimizationMinValue;
            OptimizationStart = state.OptimizationStart;
            OptimizationStop = state.OptimizationStop;
        }

        /// <summary>
        /// The optimisation values are read from the backing fields; Model.DefaultValue must box
        /// exactly decimal or float, matching T.
        /// </summary>
        OptimizationParameterState<T> IStateful<OptimizationParameterState<T>>.GetState()
        {
            return new OptimizationParameterState<T>
                   {
                       DefaultValue = (T)Model.DefaultValue,
                       GroupId = GroupId,
                       Header = Header,
                       Increment = Increment,
                       IsLot = Model.IsLot,
                       Key = Model.Key,
                       Mask = Mask,
                       MaxValue = MaxValue,
                       MinValue = MinValue,
                       Name = Name,
                       Order = Model.Order,
                       Postfix = Postfix,
                       TypeName = Model.Type.FullName,
                       Value = Value,
                       OptimizationCustomStart = _optimizationCustomStart,
                       OptimizationIncrement = _optimizationIncrement,
                       OptimizationMaxValue = _optimizationMaxValue,
                       OptimizationMinValue = _optimizationMinValue,
                       OptimizationStart = _optimizationStart,
                       OptimizationStop = _optimizationStop
                   };
        }
    }

    /// <summary>
    /// Passes true to mark the parameter as used in optimisation.
    /// </summary>
    public sealed class DecimalNumberParameter : ValueTypeParameter<decimal>
    {
        public DecimalNumberParameter(Parameter model) : base(model, true)
        {
            if (string.IsNullOrEmpty(Mask))
            {
                Mask = "F2";
            }

            // Only MinValue and MaxValue are widened here. OptimizationMinValue and
            // OptimizationMaxValue stay null, so the Value setter has no bound from these
            // defaults.
            if (MinValue == null)
            {
                MinValue = decimal.MinValue;
            }

            if (MaxValue == null)
            {
                MaxValue = decimal.MaxValue;
            }
        }

        protected override string ToStringValue()
        {
            return Value.ToString(Mask);
        }

        /// <summary>
        /// Example: Value 1.5, Increment 0.5 and stop 2 give a next value of 2, which is ≤ 2, so
        /// the result is true.
        /// </summary>
        public override bool CanBeIncreased()
        {
            if (!Increment.HasValue)
            {
                return false;
            }
            var nextValue = Value + Increment;

            // Lifted comparison: if either side is null the result is false, so a missing stop or
            // increment means the value cannot be increased. The step may land on the stop.
            return nextValue <= OptimizationStop && nextValue.HasValue && OptimizationStop.HasValue;
        }

        /// <summary>
        /// The step goes through the setter, so a step past OptimizationMaxValue is rejected and
        /// Value stays where it was.
        /// </summary>
        public override void IncrementOptimizationParameter()
        {
            if (Increment != null)
            {
                Value += Increment.Value;
            }
        }

        internal override object[] GetStatesForOptimization()
        {
            // A parameter that is not swept, or whose first step would already pass the stop,
            // contributes only its current value as a single-item array.
            if (!IsUsedInOptimization || !IsCheckedInOptimization || !CanBeIncreased() || OptimizationStop == null)
            {
                return new object[] { Value };
            }

            // The first state is a snapshot of the current Value, and each clone adds Increment to
            // the previous one. Example: Value 1, Increment 0.5 and stop 2 give 1, 1.5 and 2.
            // Increment is known to be set because CanBeIncreased passed. The positive-step test
            // stops a zero or negative step after the first state instead of looping without end.
            var state = ((IStateful<OptimizationParameterState<decimal>>)this).GetState();

            var results = new List<OptimizationParameterState<decimal>> { state };
            while (state.Increment.Value > 0 && state.Value + state.Increment.Value <= OptimizationStop.Value)
            {
                var clone = (OptimizationParameterState<decimal>)state.Clone();
                clone.Value += clone.Increment.Value;
                results.Add(clone);

                state = clone;
            }

            return results.ToArray();
        }
    }

    /// <summary>
    /// Passes true to mark the parameter as used in optimisation; the same mask and limit defaults
    /// as the decimal type apply.
    /// </summary>
    public sealed class FloatNumberParameter : ValueTypeParameter<float>
    {
        public FloatNumberParameter(Parameter model) : base(model, true)
        {
            if (string.IsNullOrEmpty(Mask))
            {
                Mask = "F2";
            }

            if (MinValue == null)
            {
                MinValue = float.MinValue;
            }

            if (MaxValue == null)
            {
                MaxValue = float.MaxValue;
            }
        }

        protected override bool CheckToleranceValue(float value, float targetValue)
        {
            // True when the new value differs from the current one by more than float.Epsilon; a
            // change smaller than that is ignored by the Value setter.
            return Math.Abs(targetValue - value) > float.Epsilon;
        }

        protected override string ToStringValue()
        {
            return Value.ToString(Mask);
        }

        /// <summary>
        /// Same rule as the decimal type: the step must exist and the next value must not pass
        /// OptimizationStop.
        /// </summary>
        public override bool CanBeIncreased()
        {
            if (!Increment.HasValue)
            {
                return false;
            }
            var nextValue = Value + Increment;

            return nextValue <= OptimizationStop && nextValue.HasValue && OptimizationStop.HasValue;
        }

        public override void IncrementOptimizationParameter()
        {
            if (Increment != null)
            {
                // Besides the range check, a step of float.Epsilon or less is dropped by the
                // tolerance check, and Value stays as it was.
                Value += Increment.Value;
            }
        }

        internal override object[] GetStatesForOptimization()
        {
            if (!IsUsedInOptimization || !IsCheckedInOptimization || !CanBeIncreased() || OptimizationStop == null)
            {
                return new object[] { Value };
            }

            // Same sweep as the decimal type: each state's Value is built by adding the step to
            // the previous one until the next would pass OptimizationStop.
            var state = ((IStateful<OptimizationParameterState<float>>)this).GetState();

            var results = new List<OptimizationParameterState<float>> { state };
            while (state.Increment.Value > 0 && state.Value + state.Increment.Value <= OptimizationStop.Value)
            {
                var clone = (OptimizationParameterState<float>)state.Clone();
                clone.Value += clone.Increment.Value;
                results.Add(clone);

                state = clone;
            }

            return results.ToArray();
        }
    }
}
