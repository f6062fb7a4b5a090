// Stand-in for the DevExpress WPF controls: the helper types of DevExpress.Xpf.Grid.Native that
// custom grids reach into (cell lists, the scrolling data presenter).
using System.Collections.Generic;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid.Native
{
    /// <summary>
    /// The cells of one row for the given columns, in their order.
    /// </summary>
    public class GridCellDataList : List<GridCellData>
    {
        public GridCellDataList(RowData rowData, IList<ColumnBase> columns)
        {
            foreach (var column in columns)
                Add(new EditGridCellData(rowData, column));
        }
    }

    /// <summary>
    /// Extent and viewport of one scrolling direction.
    /// </summary>
    public class ScrollInfoBase
    {
        private readonly ScrollViewer _scrollViewer;
        private readonly bool _vertical;

        internal ScrollInfoBase(ScrollViewer scrollViewer, bool vertical)
        {
            _scrollViewer = scrollViewer;
            _vertical = vertical;
        }

        public double Extent
        {
            get { return _vertical ? _scrollViewer.ExtentHeight : _scrollViewer.ExtentWidth; }
        }

        public double Viewport
        {
            get { return _vertical ? _scrollViewer.ViewportHeight : _scrollViewer.ViewportWidth; }
        }
    }

    /// <summary>
    /// The two scrolling directions of a data presenter.
    /// </summary>
    public class DataPresenterScrollInfo
    {
        internal DataPresenterScrollInfo(ScrollViewer scrollViewer)
        {
            HorizontalScrollInfo = new ScrollInfoBase(scrollViewer, false);
            VerticalScrollInfo = new ScrollInfoBase(scrollViewer, true);
        }

        public ScrollInfoBase HorizontalScrollInfo { get; private set; }

        public ScrollInfoBase VerticalScrollInfo { get; private set; }
    }

    /// <summary>
    /// The scrolled content of a view: it holds the rows, and its offset is the vertical scroll
    /// position.
    /// </summary>
    public class DataPresenter : ContentControl
    {
        private readonly ScrollViewer _scrollViewer;

        internal DataPresenter(ScrollViewer scrollViewer)
        {
            _scrollViewer = scrollViewer;
            ScrollInfoCore = new DataPresenterScrollInfo(scrollViewer);
        }

        public DataPresenterScrollInfo ScrollInfoCore { get; private set; }

        public double AnimationOffset
        {
            get { return _scrollViewer.VerticalOffset; }
            set { _scrollViewer.ScrollToVerticalOffset(value); }
        }
    }
}
