/*
 * Lays out one GridCellContentPresenter per grid cell in a horizontal row, and can switch to
 * ActionCursor after the mouse has hovered for a while. Setting ItemsSource subscribes to its
 * collection changes, and both that setting and each later change throw away every child and build
 * them again. The new children come from the RowData in DataContext, for the columns marked
 * AlwaysAddToUI, not from the items themselves. The cursor timer is created or dropped when
 * ShowCursorAfterDelay changes, and its interval follows CursorDelay. Mouse enter starts it, a
 * tick applies the cursor once, and mouse leave stops it and resets the cursor.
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
using ListBox = System.Windows.Controls.ListBox;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
using Orientation = System.Windows.Controls.Orientation;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(GridCellContentPresenter))]
    public class CellItemsControl : StackPanel
    {
        private DispatcherTimer cursorDelayTimer;
        private bool isInitializing;

        #region  Dependency Property Helpers

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof (IEnumerable), typeof (CellItemsControl),
                new PropertyMetadata(delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
                {
                    ((CellItemsControl) o).OnItemsSourceChanged(e.OldValue as IEnumerable, e.NewValue as IEnumerable);
                }));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable) GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// The default delay is 250 ms before the action cursor appears.
        /// </summary>
        public static readonly DependencyProperty CursorDelayProperty =
            DependencyProperty.Register("CursorDelay", typeof(TimeSpan), typeof(CellItemsControl),
                new PropertyMetadata(TimeSpan.FromMilliseconds(250), (o, args) => ((CellItemsControl)o).UpdateCursorDelay()));

        public static readonly DependencyProperty ShowCursorAfterDelayProperty =
            DependencyProperty.Register("ShowCursorAfterDelay", typeof(bool), typeof(CellItemsControl), 
                new PropertyMetadata(false, (o,args) => ((CellItemsControl)o).UpdateCursorTimer()));

        public static readonly DependencyProperty ShowCursorOnMouseButtonPressedProperty =
            DependencyProperty.Register("ShowCursorOnMouseButtonPressed", typeof (bool), typeof (CellItemsControl),
                new PropertyMetadata(false, (o,args) => ((CellItemsControl)o).UpdateCursorTimer()));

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



        /// <summary>
        /// Plain field behind a CLR property, so ActionCursor cannot be the target of a binding or
        /// a style setter.
        /// </summary>
        private Cursor actionCursor;

        public Cursor ActionCursor
        {
            get { return actionCursor; }
            set { actionCursor = value; }
        }

        #endregion

        static CellItemsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CellItemsControl),
                new FrameworkPropertyMetadata(typeof (CellItemsControl)));
        }

        public CellItemsControl()
            : base()
        {
            Orientation = Orientation.Horizontal;
        }

        /// <summary>
        /// The cells argument is checked only for null; the presenters come from the RowData's own
        /// cell data. DataContext must be a RowData whose View.DataControl is a DxGridControl, or
        /// the casts throw.
        /// </summary>
        private void RebuildCells(IList<EditGridCellData> cells)
        {
            Children.Clear();
            if (cells != null)
            {
                var node = (RowData) DataContext;
                var list = new List<ColumnBase>();
                foreach (var  column in ((DxGridControl) node.View.DataControl).SourceColumns)
                {
                    var iClmnWithUIProps = column as GridColumn;
                    if (iClmnWithUIProps != null)
                    {
                        // The continue stops a column that matches both the instance flag and the
                        // attached AlwaysAddToUI flag from being added twice.
                        if (iClmnWithUIProps.AlwaysAddToUI)
                        {
                            list.Add(column);
                            continue;
                        }
                    }
                    if (GridColumn.GetAlwaysAddToUI(column))
                    {
                        list.Add(column);
                    }
                }
                // Children are added in the order GetCellDataList returns, one presenter per
                // entry.
                var cellDatas = node.GetCellDataList(list);
                foreach (var cellData in cellDatas)
                {
                    var cell = new GridCellContentPresenter((EditGridCellData) cellData, this);
                    Children.Add(cell);
                }
            }
        }

        /// <summary>
        /// The weak event manager lets the collection hold the handler without keeping this control
        /// alive. The old handler is removed before the new one is added. The direct call at the
        /// end builds the cells at once, and a null source just clears the children.
        /// </summary>
        protected void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            var oldObservable = oldValue as INotifyCollectionChanged;
            var newObservable = newValue as INotifyCollectionChanged;
            if (oldObservable != null)
            {
                CollectionChangedEventManager.RemoveHandler(oldObservable, OnCollectionChanged);
            }
            if (newObservable != null)
            {
                CollectionChangedEventManager.AddHandler(newObservable, OnCollectionChanged);
            }
            OnCollectionChanged(newValue, null);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender == null)
            {
                RebuildCells(null);
            }
            else
            {
                // An array is used as is; any other sequence is cast item by item, so an item that
                // is not an EditGridCellData throws.
                var ar = sender as EditGridCellData[] ?? ((IEnumerable) sender).Cast<EditGridCellData>().ToArray();
                RebuildCells(ar);
            }
        }

        /// <summary>
        /// Repeated BeginInit calls reach the base only once, and one EndInit ends the whole batch.
        /// For example, BeginInit, BeginInit, EndInit gives base one BeginInit and one EndInit.
        /// </summary>
        public override void BeginInit()
        {
            if (!isInitializing)
            {
                base.BeginInit();
            }
            isInitializing = true;
        }

        public override void EndInit()
        {
            if (isInitializing)
            {
                base.EndInit();
            }
            isInitializing = false;
        }

        /// <summary>
        /// Runs when either cursor flag changes. While ShowCursorAfterDelay is true it builds a
        /// fresh timer, not started, with the current CursorDelay. When the flag is false it stops
        /// and drops the timer.
        /// </summary>
        private void UpdateCursorTimer()
        {
            if (ShowCursorAfterDelay)
            {
                cursorDelayTimer = new DispatcherTimer {Interval = CursorDelay };
                cursorDelayTimer.Tick += CursorDelayTimerOnTick;
            }
            else
            {
                if (cursorDelayTimer != null)
                {
                    cursorDelayTimer.Stop();
                }
                cursorDelayTimer = null;
            }
        }

        /// <summary>
        /// When there is no timer, a later timer creation reads CursorDelay anyway.
        /// </summary>
        private void UpdateCursorDelay()
        {
            if (cursorDelayTimer == null)
            {
                return;
            }
            cursorDelayTimer.Interval = CursorDelay;
        }


        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (!ShowCursorAfterDelay)
            {
                return;
            }
            // The timer exists here, because setting ShowCursorAfterDelay to true always created
            // one.
            cursorDelayTimer.Start();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (cursorDelayTimer != null)
            {
                cursorDelayTimer.Stop();
                // Clearing the local Cursor lets the inherited cursor apply again.
                Cursor = null;
            }
        }

        private void CursorDelayTimerOnTick(object sender, EventArgs eventArgs)
        {
            // Stopping on the first tick applies the cursor once per hover, not every interval.
            Cursor = ActionCursor;
            cursorDelayTimer.Stop();
        }
    }
}
