/*
 * Keeps DataGrids aligned with neighbouring grids that are set through attached properties. Top
 * and Bottom neighbours follow a grid's column widths and horizontal scrolling, and Left and Right
 * neighbours follow its vertical scrolling. Setting any link runs OnLinkedGridChanged, which links
 * every neighbour set on that grid and ties its ScrollChanged event to OnScrollChanged. A target
 * column that spans several source columns gets a multi-binding whose converter sums their widths
 * into a private per-column property, and that property's callback writes the width to the column.
 */
namespace Common.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    public static class SynchronizedDataGrid
    {
        private const string ScrollViewerPartName = "DG_ScrollViewer";
        /// <summary>
        /// Each of the four link properties is registered with null and OnLinkedGridChanged in its
        /// metadata, so setting or clearing any link relinks every link on that grid.
        /// </summary>
        public static readonly DependencyProperty BottomProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19546), PathContextClientScope.FreeDatabase(typeof(DataGrid).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SymbolEditorClientScope.FreeDatabase(null, new PropertyChangedCallback(SynchronizedDataGrid.OnLinkedGridChanged)));
        public static readonly DependencyProperty RightProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19559), PathContextClientScope.FreeDatabase(typeof(DataGrid).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SymbolEditorClientScope.FreeDatabase(null, new PropertyChangedCallback(SynchronizedDataGrid.OnLinkedGridChanged)));
        public static readonly DependencyProperty LeftProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19570), PathContextClientScope.FreeDatabase(typeof(DataGrid).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SymbolEditorClientScope.FreeDatabase(null, new PropertyChangedCallback(SynchronizedDataGrid.OnLinkedGridChanged)));
        public static readonly DependencyProperty TopProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19579), PathContextClientScope.FreeDatabase(typeof(DataGrid).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SymbolEditorClientScope.FreeDatabase(null, new PropertyChangedCallback(SynchronizedDataGrid.OnLinkedGridChanged)));
        /// <summary>
        /// Sets how many source columns a column on a Top or Bottom grid covers; it is registered
        /// with 1 in its metadata, and LinkColumns treats any value of 1 or less as a single
        /// column.
        /// </summary>
        public static readonly DependencyProperty ColumnSpanProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19586), PathContextClientScope.FreeDatabase(typeof(int).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SelectionConverterClientScope.FreeDatabase(1));
        /// <summary>
        /// A private nullable width kept on a spanning target column; LinkColumns binds it to the
        /// summed source widths, and OnInternalWidthOnColumnChanged copies each non-null value onto
        /// the column.
        /// </summary>
        private static readonly DependencyProperty InternalWidthOnColumnProperty = SymbolEventArgsClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19607), PathContextClientScope.FreeDatabase(typeof(double?).TypeHandle), PathContextClientScope.FreeDatabase(typeof(SynchronizedDataGrid).TypeHandle), SymbolEditorClientScope.FreeDatabase(null, new PropertyChangedCallback(SynchronizedDataGrid.OnInternalWidthOnColumnChanged)));
        /// <summary>
        /// One converter instance is shared by every spanning multi-binding; it holds no fields, so
        /// no state passes between bindings.
        /// </summary>
        private static IMultiValueConverter columnWidthSumConverter = new ColumnWidthSumConverter();

        public static DataGrid GetBottom(DependencyObject obj)
        {
            return (DataGrid)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.BottomProperty);
        }

        public static void SetBottom(DependencyObject obj, DataGrid value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.BottomProperty, value);
        }

        public static int GetColumnSpan(DependencyObject obj)
        {
            return (int)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.ColumnSpanProperty);
        }

        public static void SetColumnSpan(DependencyObject obj, int value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.ColumnSpanProperty, value);
        }

        public static DataGrid GetLeft(DependencyObject obj)
        {
            return (DataGrid)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.LeftProperty);
        }

        public static void SetLeft(DependencyObject obj, DataGrid value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.LeftProperty, value);
        }

        public static DataGrid GetRight(DependencyObject obj)
        {
            return (DataGrid)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.RightProperty);
        }

        public static void SetRight(DependencyObject obj, DataGrid value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.RightProperty, value);
        }

        public static DataGrid GetTop(DependencyObject obj)
        {
            return (DataGrid)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.TopProperty);
        }

        public static void SetTop(DependencyObject obj, DataGrid value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.TopProperty, value);
        }

        private static double? GetInternalWidthOnColumn(DependencyObject obj)
        {
            return new double?((double)ResourceAttributeClientScope.SortProcess(obj, SynchronizedDataGrid.InternalWidthOnColumnProperty));
        }

        private static void SetInternalWidthOnColumn(DependencyObject obj, double? value)
        {
            DomainSettingsClientScope.SortProcess(obj, SynchronizedDataGrid.InternalWidthOnColumnProperty, value);
        }

        /// <summary>
        /// Runs on a target column each time the summed width changes; a null value leaves the
        /// column's width as it was, and any other value becomes the column's width.
        /// </summary>
        private static void OnInternalWidthOnColumnChanged(DependencyObject column, DependencyPropertyChangedEventArgs e)
        {
            if (RegistryResolverClientScope.FreeDatabase(ref e) != null)
            {
                DataGridColumn targetColumn = (DataGridColumn)column;
                double? width = (double?)RegistryResolverClientScope.FreeDatabase(ref e);
                ResourceTreeClientScope.FreeDatabase(targetColumn, CommandListClientScope.FreeDatabase((double)PaneQueueClientScope.FreeDatabase(ref width)));
            }
        }

        /// <summary>
        /// For a Left or Right neighbour: keeps only the column-header bit of the source's header
        /// visibility, so row headers appear on the source alone, and hides a scroll bar on the
        /// target because OnScrollChanged drives its vertical offset.
        /// </summary>
        private static void LinkRows(DataGrid source, DataGrid target)
        {
            SelectionInfoClientScope.FreeDatabase(target, PathHelperClientScope.FreeDatabase(source) & DataGridHeadersVisibility.Column);
            ToolbarAttributeClientScope.FreeDatabase(target, ScrollBarVisibility.Hidden);
        }

        /// <summary>
        /// For a Top or Bottom neighbour: walks the target's columns while a cursor moves through
        /// the source's columns, binding each target width to one source column or to the sum of
        /// ColumnSpan source columns. With spans 1, 2, 1 over four source columns, target 0 follows
        /// source 0, target 1 follows sources 1 and 2 summed, and target 2 follows source 3.
        /// </summary>
        private static void LinkColumns(DataGrid source, DataGrid target)
        {
            // Keeps only the row-header bit of the source's setting, so column headers appear on
            // the source grid alone.
            SelectionInfoClientScope.FreeDatabase(target, PathHelperClientScope.FreeDatabase(source) & DataGridHeadersVisibility.Row);
            DockingPaneSetClientScope.FreeDatabase(target, ScrollBarVisibility.Hidden);
            int sourceIndex = 0;
            // Display order is synced only when no target column spans, because with a span the
            // target and source column indexes no longer pair one to one.
            bool syncDisplayIndex = true;
            for (int i = 0; i < ProcessInfoClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(target)); i++)
            {
                if (GetColumnSpan(ConfigLoaderClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(target), i)) > 1)
                {
                    syncDisplayIndex = false;
                    break;
                }
            }
            int targetIndex = 0;
            while (targetIndex < ProcessInfoClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(target)))
            {
                DataGridColumn column = ConfigLoaderClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(target), targetIndex);
                int columnSpan = GetColumnSpan(column);
                // Once the source runs out of columns the method returns, and the remaining target
                // columns stay unbound.
                if (sourceIndex >= ProcessInfoClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(source)))
                {
                    return;
                }
                if (columnSpan <= 1)
                {
                    DataGridColumn sourceColumn = ConfigLoaderClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(source), sourceIndex);
                    Binding binding = FormInvokerClientScope.FreeDatabase();
                    // Two-way, so resizing either column resizes the other.
                    ControlSettingsClientScope.FreeDatabase(binding, BindingMode.TwoWay);
                    ViewEditorClientScope.FreeDatabase(binding, sourceColumn);
                    FormQueueClientScope.FreeDatabase(binding, AspectTokenClientScope.FreeDatabase(DataGridColumn.WidthProperty));
                    ConditionInvokerClientScope.FreeDatabase(column, DataGridColumn.WidthProperty, binding);
                    // DisplayIndex is also bound two-way, so reordering a column in either grid
                    // moves its partner.
                    if (syncDisplayIndex)
                    {
                        binding = FormInvokerClientScope.FreeDatabase();
                        ControlSettingsClientScope.FreeDatabase(binding, BindingMode.TwoWay);
                        ViewEditorClientScope.FreeDatabase(binding, sourceColumn);
                        FormQueueClientScope.FreeDatabase(binding, AspectTokenClientScope.FreeDatabase(DataGridColumn.DisplayIndexProperty));
                        ConditionInvokerClientScope.FreeDatabase(column, DataGridColumn.DisplayIndexProperty, binding);
                    }
                    sourceIndex++;
                }
                else
                {
                    // Each spanned source column adds a part bound to its Width and a part bound
                    // to the column itself; the converter sums only the column parts, while the
                    // Width parts make the sum recompute when a width changes.
                    MultiBinding widthBinding = ContextInvokerClientScope.FreeDatabase();
                    ProjectLayoutClientScope.FreeDatabase(widthBinding, columnWidthSumConverter);
                    // The group stops early if the source runs out, so the last group may sum
                    // fewer columns than ColumnSpan.
                    for (int j = 0; j < columnSpan && sourceIndex < ProcessInfoClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(source)); j++)
                    {
                        DataGridColumn spannedColumn = ConfigLoaderClientScope.FreeDatabase(FormTypeClientScope.FreeDatabase(source), sourceIndex);
                        Binding widthPart = FormInvokerClientScope.FreeDatabase();
                        ViewEditorClientScope.FreeDatabase(widthPart, spannedColumn);
                        FormQueueClientScope.FreeDatabase(widthPart, AspectTokenClientScope.FreeDatabase(DataGridColumn.WidthProperty));
                        ActivatorCollectionClientScope.FreeDatabase(SymbolContextClientScope.FreeDatabase(widthBinding), widthPart);
                        Binding columnPart = FormInvokerClientScope.FreeDatabase();
                        ViewEditorClientScope.FreeDatabase(columnPart, spannedColumn);
                        ActivatorCollectionClientScope.FreeDatabase(SymbolContextClientScope.FreeDatabase(widthBinding), columnPart);
                        sourceIndex++;
                    }
                    // The sum goes to the private property, whose change callback turns it into
                    // the column's width.
                    ConditionInvokerClientScope.FreeDatabase(column, InternalWidthOnColumnProperty, widthBinding);
                }
                targetIndex++;
            }
        }

        /// <summary>
        /// Runs on the grid whose link changed and reads all four links, so every change relinks
        /// each neighbour still set, not only the one that changed.
        /// </summary>
        private static void OnLinkedGridChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            DataGrid bottom = GetBottom(grid);
            DataGrid top = GetTop(grid);
            DataGrid left = GetLeft(grid);
            DataGrid right = GetRight(grid);
            // How ScrollChanged is handled depends on whether any link remains: with none set,
            // OnScrollChanged is passed to the first call, and with any set, to the second.
            if ((((bottom == null) && (top == null)) && (left == null)) && (right == null))
            {
                TemplateStreamClientScope.FreeDatabase(grid, ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(SynchronizedDataGrid.OnScrollChanged));
            }
            else
            {
                VectorProviderClientScope.FreeDatabase(grid, ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(SynchronizedDataGrid.OnScrollChanged));
            }
            // Top and Bottom neighbours get column links and Left and Right neighbours get row
            // links, with this grid as the source in each case.
            if (bottom != null)
            {
                LinkColumns(grid, bottom);
            }
            if (top != null)
            {
                LinkColumns(grid, top);
            }
            if (right != null)
            {
                LinkRows(grid, right);
            }
            if (left != null)
            {
                LinkRows(grid, left);
            }
        }

        /// <summary>
        /// Takes the scroll viewer from the event arguments, copies its horizontal offset to the
        /// Top and Bottom grids and its vertical offset to the Left and Right grids; the sync
        /// helpers skip links that are not set.
        /// </summary>
        private static void OnScrollChanged(object sender, RoutedEventArgs e)
        {
            ScrollChangedEventArgs args = (ScrollChangedEventArgs)e;
            ScrollViewer scroll = (ScrollViewer)ContextDesignerClientScope.FreeDatabase(args);
            SyncHorizontalOffset(GetBottom((DependencyObject)sender), scroll);
            SyncHorizontalOffset(GetTop((DependencyObject)sender), scroll);
            SyncVerticalOffset(GetRight((DependencyObject)sender), scroll);
            SyncVerticalOffset(GetLeft((DependencyObject)sender), scroll);
        }

        private static void SyncHorizontalOffset(DataGrid grid, ScrollViewer source)
        {
            if (grid != null)
            {
                // Finds the target's scroll viewer as a named part of the grid's template and sets
                // it to an offset read from the source viewer.
                ScrollViewer targetScroll = (ScrollViewer)IconLayoutClientScope.FreeDatabase(TemplateEditorClientScope.FreeDatabase(grid), ControlOptionsClientScope.FreeDatabase(19515), grid);
                FunctionTreeClientScope.FreeDatabase(targetScroll, DiskSiteClientScope.FreeDatabase(source));
            }
        }

        private static void SyncVerticalOffset(DataGrid grid, ScrollViewer source)
        {
            if (grid != null)
            {
                // Uses the same lookup as SyncHorizontalOffset; only the offset read from the
                // source and the one set on the target differ.
                ScrollViewer targetScroll = (ScrollViewer)IconLayoutClientScope.FreeDatabase(TemplateEditorClientScope.FreeDatabase(grid), ControlOptionsClientScope.FreeDatabase(19515), grid);
                SymbolListClientScope.FreeDatabase(targetScroll, ActivityCollectionClientScope.FreeDatabase(source));
            }
        }

        /// <summary>
        /// Sums widths for spanning columns and skips any value that is not a DataGridColumn, so
        /// with no column values the result is 0.0, and columns 80 and 120 wide give 200.0.
        /// </summary>
        private sealed class ColumnWidthSumConverter : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
            {
                double totalWidth = 0.0;
                foreach (object value in values)
                {
                    DataGridColumn column = value as DataGridColumn;
                    if (column != null)
                    {
                        totalWidth += DomainTypeClientScope.FreeDatabase(column);
                    }
                }
                return totalWidth;
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, global::System.Globalization.CultureInfo culture)
            {
                // Supports only the direction from source to target; converting back always
                // throws.
                throw StreamResolverClientScope.FreeDatabase();
            }
        }
    }
}
