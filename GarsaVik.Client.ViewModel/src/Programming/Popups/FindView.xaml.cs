/*
 * Code-behind for the find and replace popup, which caps both text boxes at 128 characters. When a
 * single typed character pushes a focused box past the cap, the text is cut back, the caret moves
 * to its end and that box's tooltip is enabled. A shared timer disables both tooltips ten seconds
 * later, and any focus change disables them at once.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarsaVik.Client.ViewModel.Programming.Popups {
    /// <summary>
    /// Логика взаимодействия для FindView.xaml
    /// </summary>
    public partial class FindView {

        /// <summary>
        /// Maximum length for search and replace text; for example, typing a 129th character cuts
        /// the text back to its first 128 characters.
        /// </summary>
        private const int TextSymbolLimit = 128;
        /// <summary>
        /// One timer serves both tooltips, so a flash in either box restarts the same ten-second
        /// countdown.
        /// </summary>
        private DispatcherTimer _tooltipTimer;

        public FindView(object dc) : base(dc) {
            InitializeComponent();
            Loaded += FindView_Loaded;
            _tooltipTimer = new DispatcherTimer();
            _tooltipTimer.Interval = TimeSpan.FromSeconds(10);
            _tooltipTimer.Tick += OnHideTooltip;
            SearchTextBox.GotFocus += OnTextBoxFocusChanged;
            SearchTextBox.LostFocus += OnTextBoxFocusChanged;
            ReplaceTextBox.GotFocus += OnTextBoxFocusChanged;
            ReplaceTextBox.LostFocus += OnTextBoxFocusChanged;
        }

        ~FindView() {
            _tooltipTimer.Stop();
            _tooltipTimer = null;
        }

        private void OnHideTooltip(object sender, EventArgs e) {
            _tooltipTimer.Stop();
            SearchBoxTooltip.IsEnabled = false;
            ReplaceBoxTooltip.IsEnabled = false;
        }

        /// <summary>
        /// Calling the text handlers with null arguments makes flash false, so focus entering or
        /// leaving either box hides both tooltips.
        /// </summary>
        private void OnTextBoxFocusChanged(object sender, RoutedEventArgs e) {
            OnSearchBoxTextChanged(null, null);
            OnReplaceBoxTextChanged(null, null);
        }

        /// <summary>
        /// Unsubscribes so the search box gets focus only on the first load.
        /// </summary>
        private void FindView_Loaded(object sender, RoutedEventArgs e) {
            Loaded -= FindView_Loaded;
            SearchFieldFocus();
        }

        public void SearchFieldFocus() {
            Keyboard.Focus(SearchTextBox);
        }

        public void ReplaceFieldFocus() {
            Keyboard.Focus(ReplaceTextBox);
        }

        private void ButtonCancelOnClick(object sender, RoutedEventArgs e) {
            Close(true);
        }

        private void OnSearchBoxTextChanged(object sender, TextChangedEventArgs e) {
            OnTextChanged(SearchTextBox, SearchBoxTooltip, e);
        }

        private void OnReplaceBoxTextChanged(object sender, TextChangedEventArgs e) {
            OnTextChanged(ReplaceTextBox, ReplaceBoxTooltip, e);
        }

        private void OnTextChanged(TextBox textBox, ContentControl tooltip, TextChangedEventArgs e) {
            // Only a single added character counts, so pasting several characters past the cap is
            // not cut back; a null e, as sent by the focus handler, never flashes.
            var flash = e != null && e.Changes.FirstOrDefault().AddedLength == 1 && textBox.IsFocused && textBox.Text.Length > TextSymbolLimit;
            if (flash) {
                textBox.Text = textBox.Text.Remove(TextSymbolLimit);
                textBox.SelectionStart = TextSymbolLimit;
                _tooltipTimer.Start();
            }
            // Set on every call, so the next keystroke that stays within the cap disables the
            // tooltip before the timer fires.
            tooltip.IsEnabled = flash;
        }
    }
}
