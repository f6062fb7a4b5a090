/*
 * View model for a scale setting that holds numeric bounds, a step and a display mask copied from
 * the parameter model, plus a scale value and an enabled flag. Changes through ScaleValue and
 * IsScalingEnabled raise PropertyChanged and then their own events for outside listeners.
 * SetInitialScaleValues loads a value without raising ScaleChanged.
 */
using System;
using GarsaVik.Model.Programming;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
    public sealed class ScaleParameter : ParameterViewModel
    {
        private decimal _scaleValue;
        private bool _isScalingEnabled;
        private decimal _maxValue;
        private decimal _minValue;
        private string _mask;
        private decimal _increment;

        public ScaleParameter(Parameter model) : base(model, false)
        {
            // Convert.ToDecimal turns a null model value into 0, so a missing bound or step
            // becomes 0.
            MinValue = Convert.ToDecimal(model.MinValue);
            MaxValue = Convert.ToDecimal(model.MaxValue);
            Increment = Convert.ToDecimal(model.Increment);
            Mask = model.Mask;
        }

        public decimal ScaleValue
        {
            get { return _scaleValue; }
            set
            {
                // Skips unchanged values, so ScaleChanged fires only on a real change.
                if (value == _scaleValue) return;
                _scaleValue = value;
                OnPropertyChanged("ScaleValue");

                OnScaleChanged();
            }
        }

        public decimal Increment
        {
            get { return _increment; }
            set
            {
                _increment = value;
                OnPropertyChanged("Increment");
            }
        }

        public decimal MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value; 
                OnPropertyChanged("MaxValue");
            }
        }

        public decimal MinValue
        {
            get { return _minValue; }
            set
            {
                _minValue = value;
                OnPropertyChanged("MinValue");
            }
        }

        public bool IsScalingEnabled
        {
            get { return _isScalingEnabled; }
            set
            {
                // Unlike ScaleValue, this raises both notifications even when the value is
                // unchanged.
                _isScalingEnabled = value;
                OnPropertyChanged("IsScalingEnabled");

                OnScalingEnabledChanged();
            }
        }

        public string Mask
        {
            get { return _mask; }
            set
            {
                _mask = value;
                OnPropertyChanged("Mask");
            }
        }

        public event EventHandler<decimal> ScaleChanged;
        public event EventHandler<bool> ScalingEnabledChanged;

        /// <summary>
        /// Updates the value and notifies bindings without invoking ScaleChanged, so listeners are
        /// not told about the initial load.
        /// </summary>
        public void SetInitialScaleValues(decimal scaleValue)
        {
            if (_scaleValue == scaleValue)
                return;

            _scaleValue = scaleValue;
            OnPropertyChanged("ScaleValue");
        }

        public override void InitValue(object value)
        {
        }

        private void OnScaleChanged()
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var handlers = ScaleChanged;
            if (null != handlers) handlers(this, ScaleValue);
        }

        private void OnScalingEnabledChanged()
        {
            var handlers = ScalingEnabledChanged;
            if (null != handlers) handlers(this, IsScalingEnabled);
        }
    }
}
