/*
 * DevExpress grid subclass that adds helpers for column layout and open popups. It keeps
 * SourceColumns pointed at the Columns collection through a weak collection-changed subscription
 * and restores the default column order from it. It also sums column widths up to a given column.
 * After each row update it clears a leftover vertical animation offset when all rows fit.
 */
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    public class DxGridControl : GridControl
    {
        internal GridColumnCollection SourceColumns { get; private set; }

        /// <summary>
        /// The grid's view as a table view (002 PositionWatchView reads rows and focus through it).
        /// </summary>
        public TableView GridView
        {
            get { return (TableView)View; }
        }

        /// <summary>
        /// The popup that is open inside the grid (a cell's popup), null when none is.
        /// </summary>
        public System.Windows.Controls.Primitives.Popup ActivePopup
        {
            get { return FindOpenPopup(this); }
        }

        /// <summary>
        /// Depth-first walk of the visual tree that returns the first open Popup, checking each
        /// child before that child's descendants.
        /// </summary>
        private static System.Windows.Controls.Primitives.Popup FindOpenPopup(System.Windows.DependencyObject parent)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                var popup = child as System.Windows.Controls.Primitives.Popup;
                if (popup != null && popup.IsOpen)
                    return popup;
                popup = FindOpenPopup(child);
                if (popup != null)
                    return popup;
            }
            return null;
        }

        public DxGridControl()
        {
            // CollectionChangedEventManager subscribes weakly, so the handler does not keep this
            // grid alive through the Columns collection.
            CollectionChangedEventManager.AddHandler(Columns, OnColumnsCollectionChanged);
        }

        protected override void OnUpdateRowsCore()
        {
            base.OnUpdateRowsCore();
            FixVerticalOffset();
        }

        private void FixVerticalOffset()
        {
            var scrollContentPresenter = View.ScrollContentPresenter as System.Windows.Controls.ScrollContentPresenter;
            if (scrollContentPresenter == null) return;
            var dataPresenter = scrollContentPresenter.Content as DataPresenter;
            if (dataPresenter == null) return;
            var virtualPanel = dataPresenter.Content as System.Windows.FrameworkElement;
            if (virtualPanel == null) return;
            // If the rows' full extent fits inside the viewport there is nothing to scroll, so any
            // leftover animation offset is reset to 0. A missing link anywhere in the presenter
            // chain above simply skips this step.
            ScrollInfoBase verticalScrollInfo = dataPresenter.ScrollInfoCore.VerticalScrollInfo;
            if (verticalScrollInfo.Extent > verticalScrollInfo.Viewport) return;
            dataPresenter.AnimationOffset = 0;
        }

        public double GetColumnLeftIndent(GridColumn column)
        {
            // Adds the width of every visible column, in Columns order, up to and including the
            // given one. With visible widths 50, 80 and 40 and the third column passed, the result
            // is 170. Hidden columns and NaN widths add nothing.
            int i = 0;
            DevExpress.Xpf.Grid.GridColumn current;
            double indent = 0d;
            do
            {
                current = Columns[i++];
                if (current.Visible && !double.IsNaN(current.ActualDataWidth))
                {
                    indent += current.ActualDataWidth;
                }
            } while (!Equals(current, column));
            return indent;
        }

        internal void SetDefaultOrderOfColumns()
        {
            // SourceColumns is set only by the collection-changed handler, so this needs at least
            // one change to Columns beforehand. BeginInit and EndInit batch the VisibleIndex
            // updates.
            BeginInit();
            foreach (GridColumn column in Columns.Where(column => column.Visible))
            {
                column.VisibleIndex = SourceColumns.IndexOf(column);
            }
            EndInit();
        }

        private void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SourceColumns = Columns;
        }
    }
}
