/*
 * Log view code-behind: a grid whose layout is saved through GridLayoutHelper, with
 * SerializedLayout bound two-way to the DataContext's Layout property and rebound whenever the
 * DataContext changes. Five radio buttons, grouped by a RadioButtonHelper, filter the grid by log
 * group. The checked context menu item is kept in step with the chosen button, and the menu items
 * select buttons in turn. The focused row's message is copied by the copy button or by Ctrl+C, and
 * the copy button is enabled only while a row is focused. Dispose detaches these handlers once and
 * then calls the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Client.Components;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DxGrid;
using GarsaVik.Client.ViewModel.Log;
using GarsaVik.Model.Client.Log;
using MenuItem = System.Windows.Controls.MenuItem;

namespace GarsaVik.Client.Components.Views
{
    /// <summary>
    /// Interaction logic for LogsView.xaml
    /// </summary>
    internal sealed partial class LogsView
    {
        private readonly GridLayoutHelper _layoutHelper;
        private readonly RadioButtonHelper _radioButtonHelper;
        private bool _disposed;

        public LogsView(object viewModel)
            : base(viewModel)
        {
            InitializeComponent();

            // Created after InitializeComponent so that _gridControl already exists when the
            // helper hooks it.
            _layoutHelper = new GridLayoutHelper {Grid = _gridControl};
            DataContextChanged += (LogsViewDataContextChanged);
            // The base constructor set the DataContext before this subscription, so the handler is
            // called once by hand; it does not read its arguments.
            if (DataContext != null)
                LogsViewDataContextChanged(this, default(DependencyPropertyChangedEventArgs));
            GridControl.View.PreviewKeyDown += GridViewOnKeyDown;
            GridControl.View.FocusedRowHandleChanged += LogFocusedRowOnHandleChanged;
            CopyBtn.Click += (CopyBtnOnClick);

            _radioButtonHelper = new RadioButtonHelper();
            _radioButtonHelper.Items.Add(RadioBtnAll);
            _radioButtonHelper.Items.Add(RadioBtnError);
            _radioButtonHelper.Items.Add(RadioBtnTrade);
            _radioButtonHelper.Items.Add(RadioBtnTesting);
            _radioButtonHelper.Items.Add(RadioBtnInfo);
            _radioButtonHelper.Changed += RbHelperOnChanged;

            // Sets the initial enabled state, since no focus-change event has fired yet.
            UpdateCopyButton();
        }

        protected override DxGridControl GridControl
        {
            get { return _gridControl; }
        }

        private void RbHelperOnChanged(object sender, RadioButtonHelper.SelectedItemChangedEventArgs e)
        {
            // Unchecks every menu item first, so that after the branch below only the item
            // matching the chosen button stays checked.
            foreach (var item in GridControl.ContextMenu.Items)
            {
                var menuItem = item as MenuItem;
                if (menuItem != null && menuItem.IsChecked)
                    menuItem.IsChecked = false;
            }

            // Choosing All removes the filter; each other button filters the Group column to one
            // value, for example RadioBtnError to LogGroup.Error.
            if (Equals(e.Item, RadioBtnAll))
            {
                GridControl.FilterCriteria = null;
                MenuItemAll.IsChecked = true;
            } else if (Equals(e.Item, RadioBtnError))
            {
                GridControl.FilterCriteria = new BinaryOperator("Group", LogGroup.Error);
                MenuItemError.IsChecked = true;
            } else if (Equals(e.Item, RadioBtnTrade))
            {
                GridControl.FilterCriteria = new BinaryOperator("Group", LogGroup.Trade);
                MenuItemTrade.IsChecked = true;
            } else if (Equals(e.Item, RadioBtnTesting))
            {
                GridControl.FilterCriteria = new BinaryOperator("Group", LogGroup.Testing);
                MenuItemTesting.IsChecked = true;
            } else if (Equals(e.Item, RadioBtnInfo))
            {
                GridControl.FilterCriteria = new BinaryOperator("Group", LogGroup.Info);
                MenuItemInfo.IsChecked = true;
            }
        }

        private void CopyFocusedMessage()
        {
            // Copies nothing when no row is focused or the focused row is not a LogEntryViewModel.
            var entry = GridControl.GetFocusedRow() as LogEntryViewModel;
            if (entry != null)
                ClipboardHelper.CopyToClipboard(DataFormats.UnicodeText, entry.Message, 10, 50);
        }

        private void GridViewOnKeyDown(object sender, KeyEventArgs e)
        {
            if ((int) Key.C == (int) e.Key)
            {
                // Only the left Ctrl key is checked, so right Ctrl+C is not handled here; marking
                // the event handled stops the grid from processing the key further.
                if (Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    CopyFocusedMessage();
                    e.Handled = true;
                }
            }
        }

        private void LogsViewDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old binding is removed before binding to the new DataContext, which is set as
            // the explicit Source.
            BindingOperations.ClearBinding(_layoutHelper, GridLayoutHelper.SerializedLayoutProperty);
            Binding binding = new Binding("Layout");
            // TwoWay lets SaveLayout write the layout back to the view model, and a Layout value
            // set on the view model restores the grid.
            binding.Mode = BindingMode.TwoWay;
            binding.Source = DataContext;
            BindingOperations.SetBinding(_layoutHelper, GridLayoutHelper.SerializedLayoutProperty, binding);
        }

        private void CopyBtnOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            CopyFocusedMessage();
        }

        private void ContextMenuClick(object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                // Each Tag string selects the matching radio button; the grid filter is not set
                // here. An unknown tag does nothing.
                switch ((string) menuItem.Tag)
                {
                    case "All":
                        RadioBtnAll.IsChecked = true;
                        break;
                    case "Error":
                        RadioBtnError.IsChecked = true;
                        break;
                    case "Trade":
                        RadioBtnTrade.IsChecked = true;
                        break;
                    case "Information":
                        RadioBtnInfo.IsChecked = true;
                        break;
                    case "Testing":
                        RadioBtnTesting.IsChecked = true;
                        break;
                }
            }
        }

        private void LogFocusedRowOnHandleChanged(object sender, FocusedRowHandleChangedEventArgs e)
        {
            UpdateCopyButton();
        }

        /// <summary>
        /// The copy button works only while a row is focused.
        /// </summary>
        private void UpdateCopyButton()
        {
            CopyBtn.IsEnabled = GridControl.GetFocusedRow() != null;
        }

        public override void Dispose()
        {
            // Makes repeated calls do nothing.
            if (_disposed) return;

            // The binding is cleared first, so tearing down the helper cannot write to the view
            // model.
            BindingOperations.ClearBinding(_layoutHelper, GridLayoutHelper.SerializedLayoutProperty);
            DataContextChanged -= (LogsViewDataContextChanged);
            if (CopyBtn != null)
            {
                CopyBtn.Click -= (CopyBtnOnClick);
            }

            if (_radioButtonHelper != null)
            {
                _radioButtonHelper.Changed -= RbHelperOnChanged;
                _radioButtonHelper.Dispose();
            }

            if (_layoutHelper != null)
            {
                _layoutHelper.Dispose();
            }
            if (_gridControl != null)
            {
                if (_gridControl.View != null)
                {
                    _gridControl.View.FocusedRowHandleChanged -= LogFocusedRowOnHandleChanged;
                    _gridControl.View.PreviewKeyDown -= GridViewOnKeyDown;
                }
            }
            _disposed = true;
            // The base class then detaches StartSorting, the settings handler and the width
            // bindings.
            base.Dispose();
        }
    }
}
