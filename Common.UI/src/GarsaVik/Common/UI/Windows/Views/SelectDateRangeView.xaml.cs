/*
 * Backs a date range window with two pickers, where the second picker's earliest allowed date
 * follows the first picker's selection. OnDatePickerCalendarClosed copies _datePicker's selected
 * date into _datePickerTo.EnabledDateStart; a change of that start, or opening the second picker's
 * calendar, restyles its today button. OK closes the window with true and Cancel with false.
 */
using System;
using System.Windows;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Windows;
using GarsaVik.Common.UI.Stylers.ControlOptions;

namespace GarsaVik.Common.UI.Windows.Views
{
    /// <summary>
    /// Логика взаимодействия для SelectDateRangeView.xaml
    /// </summary>
    internal sealed partial class SelectDateRangeView : BaseWindowView
    {
        public SelectDateRangeView(object initializeInThread)
            : base(initializeInThread)
        {
            this.InitializeComponent();


            // The handlers are attached only if InitializeComponent produced the second picker.
            if (_datePickerTo != null)
            {
                _datePickerTo.EnabledDateStartChanged += this.OnDatePickerEnabledDateStartChanged;
                _datePickerTo.CalendarOpened += this.OnDatePickerCalendarOpened;
            }
        }

        private void OnDatePickerCalendarOpened(object sender, RoutedEventArgs e)
        {
            // The handler ignores its arguments, so nulls are passed to refresh the today button
            // style whenever the calendar opens.
            this.OnDatePickerEnabledDateStartChanged(null, null);
        }

        void OnDatePickerEnabledDateStartChanged(object sender, EventArgs e)
        {
            // When IsEnabledDateSelected is true the button gets the denied style, otherwise the
            // allow style; a resource that is not a Style yields null, and nothing happens while
            // TodayButton is null.
            if (this._datePickerTo.TodayButton != null) this._datePickerTo.TodayButton.Style =
                (_datePickerTo.IsEnabledDateSelected
                    ? this._datePickerTo.FindResource(TomorrowButton.TomorrowButtonDeniedStyleKey)
                    : this._datePickerTo.FindResource(TomorrowButton.TomorrowButtonAllowStyleKey)) as Style;
        }

        private void ButtonOkOnClick(object sender, RoutedEventArgs e)
        {
            this.Close(true);
        }

        private void ButtonCancelOnClick(object sender, RoutedEventArgs e)
        {
            this.Close(false);
        }

        private void OnDatePickerCalendarClosed(object sender, RoutedEventArgs e)
        {
            // Both pickers must exist before the first picker's date can become the second's lower
            // bound.
            if (_datePickerTo != null && _datePicker != null)
            {
                this._datePickerTo.EnabledDateStart = this._datePicker.SelectedDateTime;
            }
        }
    }
}
