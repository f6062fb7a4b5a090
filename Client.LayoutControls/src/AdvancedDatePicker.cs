/*
 * A WPF DatePicker subclass that keeps a combined date-and-time value in step with the base
 * SelectedDate and turns an enabled date window into blackout ranges. Picking a date copies the
 * day into SelectedDateTime and keeps its hour and minute. A SelectedDateTime change is written
 * back to SelectedDate with the change handler detached. Setting EnabledDateStart or
 * EnabledDateEnd adds or moves one blackout range before the start or after the end, clearing and
 * sometimes reselecting a selection it would cover. On load, the popup's calendar is found and its
 * key, display-date and Today-button handlers are attached once; Dispose detaches them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Key = System.Windows.Input.Key;

namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// DatePicker with date and time box
    /// </summary>
    public class AdvancedDatePicker : global::System.Windows.Controls.DatePicker, global::System.IDisposable
    {
        #region DependencyProperties

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(Boolean), typeof(AdvancedDatePicker),
                                        new PropertyMetadata(false));

        public static readonly DependencyProperty IsTimeEnabledProperty =
            DependencyProperty.Register("IsTimeEnabled", typeof (bool), typeof (AdvancedDatePicker), 
                                        new PropertyMetadata(false));
        
        /// <summary>
        /// No default is given, so the value starts as default(DateTime), midnight, and the first
        /// picked date gets hour and minute 0.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register("SelectedDateTime", typeof(DateTime), typeof(AdvancedDatePicker),
                new PropertyMetadata(SelectedDateTimePropertyChangedCallback));

        /// <summary>
        /// Each non-null value is kept as one blackout range from DateTime.MinValue to the day
        /// before it, and that range is found again later by its End.
        /// </summary>
        public static readonly DependencyProperty EnabledDateStartProperty =
           DependencyProperty.Register("EnabledDateStart", typeof(DateTime?), typeof(AdvancedDatePicker),
               new PropertyMetadata(null, EnabledDateStartPropertyChangedCallback));

        /// <summary>
        /// Each non-null value is kept as one blackout range from the day after it to
        /// DateTime.MaxValue, and that range is found again later by its Start.
        /// </summary>
        public static readonly DependencyProperty EnabledDateEndProperty =
            DependencyProperty.Register("EnabledDateEnd", typeof(DateTime?), typeof(AdvancedDatePicker),
                new PropertyMetadata(null, EnabledDateEndPropertyChangedCallback));

        /// <summary>
        /// The default pattern is read from the current culture once, when the type is first
        /// initialized, not per instance.
        /// </summary>
        private static readonly DependencyProperty DateMaskProperty =
            DependencyProperty.Register("DateMask", typeof(String), typeof(AdvancedDatePicker),
                                        new PropertyMetadata(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));

        private static readonly DependencyProperty TimeMaskProperty =
            DependencyProperty.Register("TimeMask", typeof(String), typeof(AdvancedDatePicker),
                                        new PropertyMetadata(UiConst.TimeMask));

        #endregion // DependencyProperties

        #region Template childs

        /// <summary>
        /// Both boxes are resolved in OnApplyTemplate, which throws if either is missing.
        /// </summary>
        private TextEdit _dateBox;
        private TextEdit _timeBox;
        /// <summary>
        /// Set only by the Loaded handler once the popup's calendar is found; until then it stays
        /// null.
        /// </summary>
        private System.Windows.Controls.Calendar _calendar;
        /// <summary>
        /// Stays null when the calendar template has no PART_TodayButton.
        /// </summary>
        private Button _todayBtn;

        #endregion // Template childs

        #region Private variables

        /// <summary>
        /// Set by the Today button so the next display-date change is skipped once instead of
        /// reassigning SelectedDate.
        /// </summary>
        private bool isSelectedDateAsignByCalendar;
        /// <summary>
        /// Marks that the calendar handlers have been attached, so repeated calendar loads don't
        /// attach them again.
        /// </summary>
        private bool isTemplateApplied;

        #endregion // Private variables

        #region Public properties

        private String DateMask
        {
            get { return (String)GetValue(DateMaskProperty); }
            set { SetValue(DateMaskProperty, value); }
        }

        private String TimeMask
        {
            get { return (String)GetValue(TimeMaskProperty); }
            set { SetValue(TimeMaskProperty, value); }
        }
        
        public Boolean IsChecked
        {
            get { return (Boolean)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public Boolean IsTimeEnabled
        {
            get { return (Boolean)GetValue(IsTimeEnabledProperty); }
            set { SetValue(IsTimeEnabledProperty, value); }
        }

        public DateTime SelectedDateTime
        {
            get { return (DateTime)GetValue(SelectedDateTimeProperty); }
            set { SetValue(SelectedDateTimeProperty, value); }
        }

        public DateTime? EnabledDateStart
        {
            get { return (DateTime?)GetValue(EnabledDateStartProperty); }
            set
            {
                // The event is raised only through this CLR setter, with null sender and args; a
                // binding or style that sets the property directly doesn't raise it.
                SetValue(EnabledDateStartProperty, value);
                if (EnabledDateStartChanged != null)
                {
                    EnabledDateStartChanged(null, null);
                }
            }
        }

        public DateTime? EnabledDateEnd
        {
            get { return (DateTime?)GetValue(EnabledDateEndProperty); }
            set { SetValue(EnabledDateEndProperty, value); }
        }

        public Button TodayButton
        {
            get { return _todayBtn; }
        }

        /// <summary>
        /// True when the enabled date range leaves today out, so the Today button cannot pick it.
        /// </summary>
        public bool IsEnabledDateSelected
        {
            // Any other range in BlackoutDates also makes this true, not only the ones made from
            // the enabled window.
            get { return BlackoutDates.Contains(DateTime.Today); }
        }

        #endregion // Public properties

        #region Constructor

        static AdvancedDatePicker()
        {
            // The control takes its style keyed by its own type, whose template must supply the
            // EntryBox and TimeEntryBox parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AdvancedDatePicker),
                                                     new FrameworkPropertyMetadata(typeof(AdvancedDatePicker)));
        }

        public AdvancedDatePicker()
        {
            // Removed again in Dispose and briefly in SynchroDatePickers.
            SelectedDateChanged += OnSelectedDateChanged;
            Loaded += OnAdvancedDatePickerLoaded;
        }

        private void OnAdvancedDatePickerLoaded(object sender, RoutedEventArgs e)
        {
            // Any missing piece ends quietly, leaving _calendar null and no calendar handlers
            // attached.
            if (Template == null)
            {
                return;
            }

            var popup = Template.FindName("PART_Popup", this) as Popup;
            if(popup == null)
            {
                return;
            }

            var calendar = popup.Child as System.Windows.Controls.Calendar;
            if(calendar == null)
            {
                return;
            }

            _calendar = calendar; // get reference
            _calendar.Loaded += OnCalendarLoaded;
        }
        /// <summary>
        /// invoked when calendar is opened
        /// </summary>
        private void OnCalendarLoaded(object sender, RoutedEventArgs e)
        {
            // The calendar's Loaded handler can run again after the first time, so it returns once
            // the handlers are in place.
            if(isTemplateApplied)
            {
                return;
            }
            _calendar.DisplayDateChanged += CalendarOnDisplayDateChanged;
            _calendar.PreviewKeyDown += OnCalendarPreviewKeyDown;
            // Set as soon as the calendar handlers are attached, so the next load doesn't attach
            // them again.
            isTemplateApplied = true;

            // A missing Today button ends here, after the key and display-date handlers are
            // already attached.
            var todayBtn = _calendar.Template.FindName("PART_TodayButton", _calendar) as Button;
            if(todayBtn == null)
            {
                return;
            }
            _todayBtn = todayBtn;
            _todayBtn.Click += OnTodayBtnClick;
        }

        private void OnCalendarPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes the drop-down and is marked handled, so the calendar doesn't process
            // the key further.
            if (e.Key == Key.Return)
            {
                IsDropDownOpen = false;
                e.Handled = true;
            }
        }

        private void OnTodayBtnClick(object sender, RoutedEventArgs e)
        {   
            if(BlackoutDates.Contains(DateTime.Now))
            {
                return;
            }
            // Set before the assignment so CalendarOnDisplayDateChanged skips the display change
            // that the new selection brings.
            isSelectedDateAsignByCalendar = true;
            // The current time of day is passed in, but OnSelectedDateChanged takes only year,
            // month and day from it.
            SelectedDate = DateTime.Now;
            IsDropDownOpen = false;
        }

        /// <summary>
        /// While the drop-down is open and a date is already selected, moving the calendar's
        /// display date also selects the new date unless it is blacked out.
        /// </summary>
        private void CalendarOnDisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            if (isSelectedDateAsignByCalendar)
            {
                isSelectedDateAsignByCalendar = false;
                return;
            }
            if (!SelectedDate.HasValue || !e.AddedDate.HasValue) return;
            var newDate = e.AddedDate.Value;
            if (!BlackoutDates.Contains(newDate) && IsDropDownOpen)
            {
                SelectedDate = newDate;
            }
        }
        #endregion // Constructor

        /// <summary>
        /// With the handler removed, the write doesn't run OnSelectedDateChanged, which would
        /// rebuild SelectedDateTime from this value with its seconds set to 0.
        /// </summary>
        private void SynchroDatePickers(DateTime selected)
        {
            SelectedDateChanged -= OnSelectedDateChanged;
            SelectedDate = selected;
            SelectedDateChanged += OnSelectedDateChanged;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Both parts must be TextEdit controls; a missing part or one of another type throws
            // here.
            _dateBox = GetTemplateChild("EntryBox") as TextEdit;
            _timeBox = GetTemplateChild("TimeEntryBox") as TextEdit;
            if (_dateBox == null || _timeBox == null)
            {
                throw new InvalidOperationException("_dateBox or _timeBox == null");
            }
        }

        /// <summary>
        /// Example: SelectedDateTime 5 Jan 14:30:45 and a pick of 9 Feb give 9 Feb 14:30:00.
        /// Clearing the selection leaves SelectedDateTime as it was.
        /// </summary>
        private void OnSelectedDateChanged(object obj, SelectionChangedEventArgs args)
        {
            if (!SelectedDate.HasValue)
            {
                return;
            }
            var selDate = SelectedDate.Value;
            SelectedDateTime = new DateTime(selDate.Year,
                                            selDate.Month,
                                            selDate.Day,
                                            SelectedDateTime.Hour,
                                            SelectedDateTime.Minute,
                                            0);
        }

        private static void SelectedDateTimePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var datePicker = obj as AdvancedDatePicker;
            if (datePicker == null) return;
            datePicker.SynchroDatePickers((DateTime)args.NewValue);
        }

        private static void EnabledDateStartPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var datePicker = obj as AdvancedDatePicker;
            if (datePicker == null) return;

            if (args.NewValue == null)
            {
                if (args.OldValue != null)
                {
                    // we want to remove EnabledDate at Start
                    var oldStart = (DateTime)args.OldValue;
                    // AddDays(-1) on DateTime.MinValue would throw, so a start of MinValue gives
                    // the range MinValue to MinValue.
                    var oldDisableTo = oldStart != DateTime.MinValue ? oldStart.AddDays(-1) : DateTime.MinValue;
                    // The range for the old start is the one whose End is the old start minus one
                    // day.
                    var disableStart = datePicker.BlackoutDates.FirstOrDefault(x => x.End == oldDisableTo);
                    if (disableStart != null)
                    {
                        datePicker.BlackoutDates.Remove(disableStart);
                    }
                }
                return;
            }

            var newStart = (DateTime)args.NewValue;
            var disableFrom = DateTime.MinValue;
            var disableTo = newStart != DateTime.MinValue ? newStart.AddDays(-1) : DateTime.MinValue;
            var oldValue = args.OldValue as DateTime?;
            var reselect = false;

            // Subtracting a day on both sides makes this a test of selected before start. Example:
            // start 10 March with 5 March selected clears it; 10 March selected stays. The
            // selection is cleared before the blackout range changes, because a blackout range may
            // not cover the selected date.
            if (datePicker.SelectedDate.HasValue && datePicker.SelectedDate.Value.AddDays(-1) < disableTo)
            {
                reselect = true;
                datePicker.SelectedDate = null;
            }

            // The old range is moved in place by matching its End; if none matches, nothing is
            // added.
            if (oldValue.HasValue)
            {
                var oldDisableTo = oldValue.Value != DateTime.MinValue ? oldValue.Value.AddDays(-1) : DateTime.MinValue;
                var disableStart = datePicker.BlackoutDates.FirstOrDefault(x => x.End == oldDisableTo);
                if (disableStart != null)
                {
                    disableStart.End = disableTo;
                }
            }
            else
            {
                datePicker.BlackoutDates.Add(new CalendarDateRange(disableFrom, disableTo));
            }

            // Reselects the new start unless it reaches the end's blackout. Example: end 20 March
            // gives a range starting 21 March; a start of 20 March gives 21 >= 21, so the
            // selection stays empty.
            if (reselect)
            {
                if (datePicker.EnabledDateEnd.HasValue)
                {
                    var endDisableFrom = datePicker.EnabledDateEnd.Value.AddDays(1);
                    var disableEnd = datePicker.BlackoutDates.FirstOrDefault(x => x.Start == endDisableFrom);
                    if (disableEnd != null && newStart.AddDays(1) >= disableEnd.Start)
                    {
                        return;
                    }
                }
                datePicker.SelectedDate = newStart;
            }
        }

        private static void EnabledDateEndPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var datePicker = obj as AdvancedDatePicker;
            if (datePicker == null) return;

            // Clearing the end removes the range whose Start is the old end plus one day.
            if (args.NewValue == null)
            {
                if (args.OldValue != null)
                {
                    // we want to remove EnabledDateEnd
                    var oldDisableFrom = ((DateTime)args.OldValue).AddDays(1);
                    var disableEnd = datePicker.BlackoutDates.FirstOrDefault(x => x.Start == oldDisableFrom);
                    if (disableEnd != null)
                    {
                        datePicker.BlackoutDates.Remove(disableEnd);
                    }
                }
                return;
            }

            var newEnd = (DateTime)args.NewValue;
            var disableFrom = newEnd.AddDays(1);
            var disableTo = DateTime.MaxValue;
            var oldValue = args.OldValue as DateTime?;
            var reselect = false;

            // Adding a day on both sides makes this a test of selected after end. Example: end 20
            // March with 22 March selected clears it; 20 March stays. As with the start, the
            // selection is cleared before the range changes.
            if (datePicker.SelectedDate.HasValue && datePicker.SelectedDate.Value.AddDays(1) > disableFrom)
            {
                reselect = true;
                datePicker.SelectedDate = null;
            }

            // The old range is moved in place by matching its Start; if none matches, nothing is
            // added.
            if (oldValue.HasValue)
            {
                var oldDisableFrom = oldValue.Value.AddDays(1);
                var disableEnd = datePicker.BlackoutDates.FirstOrDefault(x => x.Start == oldDisableFrom);
                if (disableEnd != null)
                {
                    disableEnd.Start = disableFrom;
                }
            }
            else
            {
                datePicker.BlackoutDates.Add(new CalendarDateRange(disableFrom, disableTo));
            }

            // Reselects the new end unless it falls at or before the start. Example: start 10
            // March gives a range ending 9 March; an end of 10 March gives 9 <= 9, so the
            // selection stays empty.
            if (reselect)
            {
                if (datePicker.EnabledDateStart.HasValue)
                {
                    var enabledStart = datePicker.EnabledDateStart.Value;
                    var startDisableTo = enabledStart != DateTime.MinValue ? enabledStart.AddDays(-1) : DateTime.MinValue;
                    var disableStart = datePicker.BlackoutDates.FirstOrDefault(x => x.End == startDisableTo);
                    if (disableStart != null && newEnd.AddDays(-1) <= disableStart.End)
                    {
                        return;
                    }
                }
                datePicker.SelectedDate = newEnd;
            }
        }

        /// <summary>
        /// Raised only from the EnabledDateStart setter; EnabledDateEnd has no such event.
        /// </summary>
        public event EventHandler EnabledDateStartChanged;

        /// <summary>
        /// Detaches the control's own SelectedDateChanged handler, then the calendar and
        /// Today-button handlers, each of which may be null if the calendar never loaded.
        /// </summary>
        public void Dispose()
        {
            SelectedDateChanged -= OnSelectedDateChanged;
            if (_calendar != null)
            {
                _calendar.Loaded -= OnCalendarLoaded;
                _calendar.PreviewKeyDown-= OnCalendarPreviewKeyDown;
                _calendar.DisplayDateChanged -= CalendarOnDisplayDateChanged;
            }
            if (_todayBtn != null)
            {
                _todayBtn.Click -= OnTodayBtnClick;
            }
        }
    }
}
