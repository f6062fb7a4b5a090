using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// Progress bar that slides to each new value while AnimationIsEnabled, and raises Finished and
    /// runs LoadedCommand once the shown value reaches Maximum.
    /// </summary>
    public class ProgressBar : System.Windows.Controls.ProgressBar
    {
        public static readonly RoutedEvent FinishedEvent =
            EventManager.RegisterRoutedEvent("Finished", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProgressBar));

        private static readonly Duration AnimationDuration = new Duration(TimeSpan.FromMilliseconds(300));

        private bool _isAnimating;

        public ProgressBar()
        {
            AnimationIsEnabled = true;
        }

        public event RoutedEventHandler Finished
        {
            add { AddHandler(FinishedEvent, value); }
            remove { RemoveHandler(FinishedEvent, value); }
        }

        public bool AnimationIsEnabled { get; set; }

        public ICommand LoadedCommand { get; set; }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // Values shown while sliding are not new targets.
            if (_isAnimating)
                return;
            if (AnimationIsEnabled && !IsIndeterminate)
            {
                var animation = new DoubleAnimation(oldValue, newValue, AnimationDuration, FillBehavior.Stop);
                animation.Completed += (sender, args) =>
                {
                    _isAnimating = false;
                    OnShownValueChanged();
                };
                _isAnimating = true;
                BeginAnimation(ValueProperty, animation);
                return;
            }
            OnShownValueChanged();
        }

        private void OnShownValueChanged()
        {
            if (Value < Maximum)
                return;
            RaiseEvent(new RoutedEventArgs(FinishedEvent, this));
            if (LoadedCommand != null && LoadedCommand.CanExecute(null))
                LoadedCommand.Execute(null);
        }
    }
}
