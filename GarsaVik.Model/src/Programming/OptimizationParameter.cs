/*
 * Holds one double, OptimizationStart, and raises PropertyChanged only when it is set to a
 * different value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Model.Annotations;

namespace GarsaVik.Model.Programming
{
    public class OptimizationParameter : INotifyPropertyChanged
    {
        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is read once into a local, so it is invoked only if something is
            // subscribed at that moment.
            var handler = this.PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Constructors

        public OptimizationParameter()
        {
        }

        #endregion

        #region Properties

        private double _optimizationStart;
        public double OptimizationStart
        {
            get { return _optimizationStart; }
            set
            {
                // double.Epsilon is the smallest positive double, so only an exactly equal value
                // is skipped: 2.0 then 2.0 raises nothing, while 2.0 then 2.0000001 notifies.
                if (System.Math.Abs(_optimizationStart - value) < double.Epsilon) return;
                _optimizationStart = value;
                // The field is stored before notifying, so handlers reading OptimizationStart see
                // the new value.
                OnPropertyChanged(nameof(this.OptimizationStart));
            }
        }

        #endregion
    }
}
