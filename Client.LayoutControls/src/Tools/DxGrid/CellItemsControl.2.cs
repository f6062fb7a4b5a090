/*
 * Lays out one GridCellContentPresenter per cell, side by side, for the grid row given as
 * DataContext. Cells are rebuilt whenever ItemsSource is replaced or its collection changes. The
 * source's items only decide whether any cells are built; the cells come from the row's grid
 * columns. When ShowCursorAfterDelay is on, a DispatcherTimer switches the cursor to ActionCursor
 * once the pointer has stayed over the panel for CursorDelay. Leaving the panel stops the timer
 * and restores the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
using ColumnBase = DevExpress.Xpf.Grid.ColumnBase;
using GridColumnData = DevExpress.Xpf.Grid.GridColumnData;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof (GridCellContentPresenter))]
    public class CellItemsControl : StackPanel
    {
        #region Fields

        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty CursorDelayProperty;
        public static readonly DependencyProperty ShowCursorAfterDelayProperty;
        public static readonly DependencyProperty ShowCursorOnMouseButtonPressedProperty;

        /// <summary>
        /// Exists only after ShowCursorAfterDelay has been turned on; it is stopped and dropped
        /// when it is turned off.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// Remembers an unmatched BeginInit, so that base BeginInit and EndInit each run only once
        /// per pair.
        /// </summary>
        private bool _beginInit;

        #endregion

        #region Properties

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public bool ShowCursorAfterDelay
        {
            get { return (bool) GetValue(ShowCursorAfterDelayProperty); }
            set { SetValue(ShowCursorAfterDelayProperty, value); }
        }

        public TimeSpan CursorDelay
        {
            get { return (TimeSpan) GetValue(CursorDelayProperty); }
            set { SetValue(CursorDelayProperty, value); }
        }

        public bool ShowCursorOnMouseButtonPressed
        {
            get { return (bool) GetValue(ShowCursorOnMouseButtonPressedProperty); }
            set { SetValue(ShowCursorOnMouseButtonPressedProperty, value); }
        }

        public Cursor ActionCursor { get; set; }

        #endregion

        #region Constructors

        static CellItemsControl()
        {
            ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof (IEnumerable),
                typeof (CellItemsControl),
                new FrameworkPropertyMetadata(null,
                    (o, e) => ((CellItemsControl) o).OnItemsSourceChanged(e.OldValue as IEnumerable,
                        e.NewValue as IEnumerable)));

            CursorDelayProperty = DependencyProperty.Register("CursorDelay", typeof (TimeSpan),
                typeof (CellItemsControl),
                new FrameworkPropertyMetadata(TimeSpan.FromMilliseconds(250),
                    (o, args) => ((CellItemsControl) o).OnCursorDelayChanged()));

            ShowCursorAfterDelayProperty = DependencyProperty.Register("ShowCursorAfterDelay", typeof (bool),
                typeof (CellItemsControl),
                new FrameworkPropertyMetadata(false,
                    (o, args) => ((CellItemsControl) o).OnShowCursorOnMouseButtonPressedChanged()));

            ShowCursorOnMouseButtonPressedProperty = DependencyProperty.Register("ShowCursorOnMouseButtonPressed",
                typeof (bool),
                typeof (CellItemsControl),
                new FrameworkPropertyMetadata(false,
                    (o, args) => ((CellItemsControl) o).OnShowCursorOnMouseButtonPressedChanged()));

            DefaultStyleKeyProperty.OverrideMetadata(typeof (CellItemsControl),
                new FrameworkPropertyMetadata(typeof (CellItemsControl)));
        }

        public CellItemsControl()
        {
            Orientation = Orientation.Horizontal;
        }

        #endregion

        #region Methods

        private void SetItems(IList<EditGridCellData> items)
        {
            // Cleared first, so a null source leaves the panel empty.
            Children.Clear();

            if (items != null)
            {
                // DataContext must be a RowData whose view's DataControl is a DxGridControl;
                // otherwise these casts throw.
                var rowData = (RowData) DataContext;
                var visibleColumns = new List<ColumnBase>();
                // Columns are kept in SourceColumns order when visible or, for GridColumn, marked
                // AlwaysAddToUI. With A visible, B hidden but AlwaysAddToUI and C hidden, the
                // cells are for A and B.
                foreach (DevExpress.Xpf.Grid.GridColumn col in ((DxGridControl) rowData.View.DataControl).SourceColumns)
                {
                    var gridColumn = col as GridColumn;

                    if (gridColumn != null && gridColumn.AlwaysAddToUI)
                    {
                        visibleColumns.Add(col);
                    }
                    else
                    {
                        if (col.Visible)
                        {
                            visibleColumns.Add(col);
                        }
                    }
                }

                var gridCellDataList = new GridCellDataList(rowData, visibleColumns);

                foreach (GridColumnData gridCellData in gridCellDataList)
                {
                    // Each entry is cast to EditGridCellData and given this panel as its owner.
                    var cell = new GridCellContentPresenter(((EditGridCellData) gridCellData), this);
                    Children.Add(cell);
                }
            }
        }

        protected void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            var oldCollection = oldValue as INotifyCollectionChanged;
            var newCollection = newValue as INotifyCollectionChanged;

            if (oldCollection != null)
            {
                // CollectionChangedEventManager subscribes weakly, so the source collection does
                // not keep this panel alive.
                CollectionChangedEventManager.RemoveHandler(oldCollection, OnCollectionChanged);
            }

            if (newCollection != null)
            {
                CollectionChangedEventManager.AddHandler(newCollection, OnCollectionChanged);
            }

            // The panel is rebuilt at once with the new source as sender; a null source empties
            // it.
            OnCollectionChanged(newValue, null);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender == null)
            {
                SetItems(null);
                return;
            }

            // Arrays are used as they are, and other sequences are copied; an element that is not
            // EditGridCellData makes the cast throw.
            var items = (sender as EditGridCellData[]) ?? ((IEnumerable) sender).Cast<EditGridCellData>().ToArray();
            SetItems(items);
        }

        public override void BeginInit()
        {
            // A second BeginInit without an EndInit does not call the base again.
            if (!_beginInit)
            {
                base.BeginInit();
            }

            _beginInit = true;
        }

        public override void EndInit()
        {
            if (_beginInit)
            {
                base.EndInit();
            }

            _beginInit = false;
        }

        /// <summary>
        /// Either cursor property calls this method, but only ShowCursorAfterDelay decides whether
        /// a timer is created or removed.
        /// </summary>
        private void OnShowCursorOnMouseButtonPressedChanged()
        {
            if (ShowCursorAfterDelay)
            {
                _timer = new DispatcherTimer {Interval = CursorDelay};
                _timer.Tick += CursorDelayTimerOnTick;
            }
            else
            {
                if (_timer != null) _timer.Stop();
                _timer = null;
            }
        }

        private void OnCursorDelayChanged()
        {
            if (_timer == null) return;
            // Keeps an existing timer's interval in line with CursorDelay.
            _timer.Interval = CursorDelay;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (!ShowCursorAfterDelay) return;
            // The delay starts counting each time the pointer enters.
            _timer.Start();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (_timer != null)
            {
                _timer.Stop();
                // Setting Cursor to null lets the panel show the inherited cursor again.
                Cursor = null;
            }
        }

        private void CursorDelayTimerOnTick(object sender, EventArgs eventArgs)
        {
            // The timer fires once: the cursor switches, and the timer waits for the next entry.
            Cursor = ActionCursor;
            _timer.Stop();
        }

        #endregion
    }
}
