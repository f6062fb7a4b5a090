/*
 * Keeps a DevExpress grid's layout in step with the byte-array SerializedLayout dependency
 * property, in both directions. Setting Grid hooks header mouse-up and, once the grid has loaded,
 * sorting; each of these saves the layout into SerializedLayout. A new value arriving from
 * outside, such as through a binding, restores the grid from those bytes, or applies the default
 * layout when it is null. The _isSavingLayout flag marks the helper's own writes so they do not
 * loop back into a restore. Grid must be set before a non-null layout arrives, because restoring
 * reads the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.GFX;
using GarsaVik.Model.Client.Log;

namespace Client.Components
{
    public sealed class GridLayoutHelper : DependencyObject, IDisposable
    {
        private readonly bool _useDefaultLayout = true;

        private GridControl _grid;
        private TableView _gridView;
        /// <summary>
        /// True only while SaveLayout assigns SerializedLayout, so that LayoutPropertyChanged can
        /// tell the helper's own writes from outside ones.
        /// </summary>
        private bool _isSavingLayout = false;

        public GridLayoutHelper(bool useDefaultLayout = true)
        {
            _useDefaultLayout = useDefaultLayout;
        }

        /// <summary>
        /// Every change, including one made through a binding, goes through LayoutPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SerializedLayoutProperty =
            DependencyProperty.Register("SerializedLayout", typeof(byte[]), typeof(GridLayoutHelper),
                new PropertyMetadata(null, LayoutPropertyChanged));

        private MemoryStream SerializedLayoutStream
        {
            get
            {
                // A new stream is built over the current bytes on every read, so each restore
                // starts at position zero.
                var stream = new MemoryStream(SerializedLayout);
                stream.Seek(0, SeekOrigin.Begin);
                return stream;
            }
        }

        public byte[] SerializedLayout
        {
            get { return (byte[])GetValue(SerializedLayoutProperty); }
            set { SetValue(SerializedLayoutProperty, value); }
        }

        public GridControl Grid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                // The grid's view is cast to TableView, so a grid with a view of another type
                // throws InvalidCastException here.
                _gridView = (TableView)_grid.View;
                _gridView.PreviewMouseLeftButtonUp += GridViewOnPreviewMouseLeftButtonUp;
                // Sorting is hooked only after the grid has loaded, so sorting done before then is
                // not saved.
                _grid.Loaded += (sender, args) =>
                {
                    if (SerializedLayout == null)
                        ApplyDefaultLayout();
                    _grid.EndSorting += GridOnEndSorting;
                };
            }
        }

        public void BestFitColumns(bool saveLayout = true)
        {
            GridColumnCollection columns = _grid.Columns;

            List<GridColumn> visibleColumns = columns.Where(column => column.Visible).ToList();

            // The loop bound leaves out the last visible column: with four visible columns, only
            // indices 0 to 2 are best-fitted.
            for (int i = 0; i < visibleColumns.Count - 1; i++)
            {
                _gridView.BestFitColumn(visibleColumns[i]);
            }

            if (saveLayout)
                SaveLayout();
        }

        public void BestFitAllColumns()
        {
            _gridView.BestFitColumns();
            SaveLayout();
        }

        private void GridViewOnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            // Saves only when the mouse is released over a column header, for example after a
            // resize, move or sort click, and not on clicks in data rows.
            if (DevExpress.Xpf.Core.Native.LayoutHelper.FindParentObject<GridColumnHeader>(args.OriginalSource as DependencyObject) != null)
                SaveLayout();
        }

        private void SaveLayout()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Grid.SaveLayoutToStream(stream);
                // The flag is raised around the assignment so the property-changed callback
                // returns early instead of restoring the bytes just taken from the grid.
                _isSavingLayout = true;
                SerializedLayout = stream.ToArray();
                _isSavingLayout = false;
            }
        }

        private void RestoreLayout()
        {
            // EndSorting is detached while restoring, so sorting applied by the restored layout
            // does not trigger SaveLayout and write back into the property.
            _grid.EndSorting -= GridOnEndSorting;
            Grid.RestoreLayoutFromStream(SerializedLayoutStream);
            _grid.EndSorting += GridOnEndSorting;
        }

        private void ApplyDefaultLayout()
        {
        }

        private static void LayoutPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var helper = obj as GridLayoutHelper;
            if (helper == null) return;
            // Ignores the helper's own writes, then restores for non-null bytes and uses the
            // default layout for null.
            if (helper._isSavingLayout) return;
            if (args.NewValue != null)
                helper.RestoreLayout();
            else
                helper.ApplyDefaultLayout();
        }

        private void GridOnEndSorting(object sender, RoutedEventArgs routedEventArgs)
        {
            SaveLayout();
        }

        public void Dispose()
        {
            _gridView.PreviewMouseLeftButtonUp -= (GridViewOnPreviewMouseLeftButtonUp);
            _grid.EndSorting -= GridOnEndSorting;

            _gridView.PreviewMouseLeftButtonUp -= GridViewOnPreviewMouseLeftButtonUp;
            _grid.EndSorting -= GridOnEndSorting;

            // After the references are cleared, any later call that uses the grid throws.
            _gridView = null;
            _grid = null;
        }
    }
}
