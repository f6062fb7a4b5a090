/*
 * Lays out plugin content in a templated control with three parts: an ExtendedGrid, a Menu and a
 * ToolBar, found in OnApplyTemplate. Five dependency properties feed them: grid children, column
 * and row definitions, menu items and toolbar children. Each property change goes through a static
 * callback to a Set method. That method applies the value when its part exists, or else caches it
 * in a matching field for OnApplyTemplate to replay. On every render-size change after the first
 * layout, UpdateGridRows shares the extra width between grid columns 0 and 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarsaVik.Client.LayoutControls.Controls.ExtendedGrid;
using ToolBar = GarsaVik.Client.LayoutControls.Controls.ToolBar.ToolBar;

namespace GarsaVik.Client.LayoutControls {
    [TemplatePart( Name = "PART_PC", Type = typeof( Menu ) )]
    [TemplatePart( Name = "PART_Grid", Type = typeof( Grid ) )]
    [TemplatePart( Name = "PART_ToolBar", Type = typeof( StackPanel ) )]
    public sealed class PluginsLayoutControl : Control {
        #region Data Fields

        /// <summary>
        /// Template parts; null until OnApplyTemplate runs, or if the template omits them.
        /// </summary>
        private Menu _pcMenu;
        private ToolBar _toolBar;

        #region Cached values for Apply Template

        /// <summary>
        /// Values set before the template existed; OnApplyTemplate pushes them into the parts, and
        /// each Set method clears its field once the value is applied.
        /// </summary>
        private IEnumerable<UIElement> _dataSource;
        private IEnumerable<ColumnDefinition> _gridColumns;
        private IEnumerable<RowDefinition> _gridRows;
        private IEnumerable _menuDataSource;
        private IEnumerable<UIElement> _toolBarDataSource;

        #endregion //Cached values for Apply Template

        #region Dependency Properties

        /// <summary>
        /// No default value is given, so the property starts as null and the callback does not run
        /// until something is assigned.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register( "DataSource", typeof( IEnumerable<UIElement> ), typeof( PluginsLayoutControl ),
                new PropertyMetadata( DataSourcePropertyChangedCallback ) );

        public static readonly DependencyProperty GridColumnsProperty =
            DependencyProperty.Register( "GridColumns", typeof( IEnumerable<ColumnDefinition> ), typeof( PluginsLayoutControl ),
                new UIPropertyMetadata( GridColumnsPropertyChangedCallback ) );

        public static readonly DependencyProperty GridRowsProperty =
            DependencyProperty.Register( "GridRows", typeof( IEnumerable<RowDefinition> ), typeof( PluginsLayoutControl ),
                new UIPropertyMetadata( GridRowsPropertyChangedCallback ) );

        public static readonly DependencyProperty MenuDataSourceProperty =
            DependencyProperty.Register( "MenuDataSource", typeof( IEnumerable ), typeof( PluginsLayoutControl ),
                new PropertyMetadata( MenuDataSourcePropertyChangedCallback ) );

        public static readonly DependencyProperty ToolBarDataSourceProperty =
            DependencyProperty.Register( "ToolBarDataSource", typeof( IEnumerable<UIElement> ), typeof( PluginsLayoutControl ),
                new PropertyMetadata( ToolBarDataSourcePropertyChangedCallback ) );

        #endregion //Dependency Properties

        #endregion //Data Fields

        #region Constructors

        static PluginsLayoutControl() {
            DefaultStyleKeyProperty.OverrideMetadata( typeof( PluginsLayoutControl ),
                new FrameworkPropertyMetadata( typeof( PluginsLayoutControl ) ) );
        }

        public PluginsLayoutControl() {
        }

        #endregion //Constructors

        #region Public Properties

        public IEnumerable<UIElement> DataSource {
            get { return (IEnumerable<UIElement>)GetValue( DataSourceProperty ); }
            set { SetValue( DataSourceProperty, value ); }
        }

        /// <summary>
        /// Public so callers can reach the grid directly; null until the template is applied.
        /// </summary>
        public ExtendedGrid Grid { get; private set; }

        public IEnumerable<ColumnDefinition> GridColumns {
            get { return (IEnumerable<ColumnDefinition>)GetValue( GridColumnsProperty ); }
            set { SetValue( GridColumnsProperty, value ); }
        }

        public IEnumerable<RowDefinition> GridRows {
            get { return (IEnumerable<RowDefinition>)GetValue( GridRowsProperty ); }
            set { SetValue( GridRowsProperty, value ); }
        }

        public IEnumerable MenuDataSource {
            get { return (IEnumerable)GetValue( MenuDataSourceProperty ); }
            set { SetValue( MenuDataSourceProperty, value ); }
        }

        public IEnumerable<UIElement> ToolBarDataSource {
            get { return (IEnumerable<UIElement>)GetValue( ToolBarDataSourceProperty ); }
            set { SetValue( ToolBarDataSourceProperty, value ); }
        }

        #endregion //Public Properties

        #region Private Methods

        /// <summary>
        /// Parts are fetched before the cached values are replayed, because each Set method tests
        /// its part for null to decide whether to apply the value or keep caching it.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // do not create any WPF commandings in this method - it is called 
            // during design time too

            Grid = (ExtendedGrid)GetTemplateChild( "PART_Grid" );
            _pcMenu = (Menu)GetTemplateChild( "PART_PC" );
            _toolBar = (ToolBar)GetTemplateChild( "PART_ToolBar" );

            // Null caches are no-ops in the first four Set methods. SetToolBarDataSource re-caches
            // whatever it gets when it cannot apply it.
            SetDataSource( _dataSource );
            SetGridColumns( _gridColumns );
            SetGridRows( _gridRows );
            SetMenuDataSource( _menuDataSource );
            SetToolBarDataSource( _toolBarDataSource );
        }

        /// <summary>
        /// Null is ignored, so assigning null never clears the grid or the cache. A non-null source
        /// replaces all grid children in enumeration order.
        /// </summary>
        private void SetDataSource( IEnumerable<UIElement> dataSource ) {
            if ( dataSource == null ) {
                return;
            }

            // single visual
            if ( Grid != null ) {
                // Clearing first makes a second assignment replace the earlier children instead of
                // adding to them.
                Grid.Children.Clear();
                foreach ( var element in dataSource ) {
                    Grid.Children.Add( element );
                }
                _dataSource = null;
            }
                // delay
            else {
                _dataSource = dataSource;
            }
        }

        private void SetGridColumns( IEnumerable<ColumnDefinition> gridColumns ) {
            if ( gridColumns == null ) {
                return;
            }

            // single visual
            if ( Grid != null ) {
                Grid.SetColumns( gridColumns );
                _gridColumns = null;
            }
                // delay
            else {
                _gridColumns = gridColumns;
            }
        }

        private void SetGridRows( IEnumerable<RowDefinition> gridRows ) {
            if ( gridRows == null ) {
                return;
            }

            // single visual
            if ( Grid != null ) {
                Grid.SetRows( gridRows );
                _gridRows = null;
            }
                // delay
            else {
                _gridRows = gridRows;
            }
        }

        private void SetMenuDataSource( IEnumerable menuItems ) {
            if ( menuItems == null ) {
                return;
            }

            // single visual
            if ( _pcMenu != null ) {
                _pcMenu.ItemsSource = menuItems;
                _menuDataSource = null;
            }
                // delay
            else {
                _menuDataSource = menuItems;
            }
        }

        /// <summary>
        /// Unlike the other setters, a null list is not skipped; it is stored in the cache,
        /// overwriting any pending toolbar list, and the toolbar keeps its current children.
        /// </summary>
        private void SetToolBarDataSource( IEnumerable<UIElement> toolBarItems ) {
            // single visual
            if ( _toolBar != null && toolBarItems != null ) {
                _toolBar.Children.Clear();
                foreach ( var element in toolBarItems ) {
                    _toolBar.Children.Add( element );
                }
                _toolBarDataSource = null;
            }
                // delay
            else {
                _toolBarDataSource = toolBarItems;
            }
        }

        /// <summary>
        /// Despite its name, this changes column widths. It reads Width.Value of columns 0 and 2
        /// and writes plain pixel GridLengths back, so any star sizing on them becomes fixed.
        /// Columns are read by index 0 and 2, so at least three are expected.
        /// </summary>
        private static void UpdateGridRows( SizeChangedInfo sizeInfo, ExtendedGrid grid ) {
            var gridColumns = grid.GetColumns;
            // Skips grids with no columns and the first layout pass, where the previous size is
            // 0×0.
            if ( gridColumns == null
                 || gridColumns.Count == 0
                 || ( Math.Abs( sizeInfo.PreviousSize.Width ) < double.Epsilon
                      && Math.Abs( sizeInfo.PreviousSize.Height ) < double.Epsilon ) ) {
                return;
            }

            // compute available space
            var gridRequiredSpace = gridColumns.Sum( t => t.MinWidth );
            if ( sizeInfo.NewSize.Width < gridRequiredSpace ) {
                return;
            }

            // equally distribute space available amongst other logs
            var availableSpace = ( sizeInfo.NewSize.Width - gridRequiredSpace ) / 2;
            if ( availableSpace < 0 ) {
                return;
            }

            // maximize pcLog
            var pcLogWidth = gridColumns[ 2 ].Width.Value + availableSpace;
            if ( pcLogWidth < gridColumns[ 2 ].MaxWidth ) {
                gridColumns[ 2 ].Width = new GridLength( gridColumns[ 2 ].MaxWidth );
                availableSpace -= gridColumns[ 2 ].MaxWidth - pcLogWidth;
                // Stops before column 0 if filling column 2 up to its MaxWidth used more than the
                // shared half.
                if ( availableSpace < 0 ) {
                    return;
                }
                var starWidth = gridColumns[ 0 ].Width.Value + availableSpace;
                gridColumns[ 0 ].Width = new GridLength( starWidth );
            }
                // split between pcLog & starLog
            else {
                var starLogWidth = gridColumns[ 0 ].Width.Value + availableSpace;
                if ( starLogWidth < gridColumns[ 0 ].MaxWidth ) {
                    gridColumns[ 0 ].Width = new GridLength( gridColumns[ 0 ].MaxWidth );
                    availableSpace -= gridColumns[ 0 ].MaxWidth - starLogWidth;
                }
                var pvr4McWidth = gridColumns[ 2 ].Width.Value + availableSpace;
                gridColumns[ 2 ].Width = new GridLength( pvr4McWidth );
            }
        }

        #endregion //Private Methods

        #region Event Callbacks

        #region DependencyProperty

        /// <summary>
        /// The hard cast relies on the property being registered only for this type; the 'as'
        /// conversion turns a value of another type into null, which the setters treat as not set.
        /// </summary>
        private static void DataSourcePropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs e ) {
            var control = (PluginsLayoutControl)obj;
            control.SetDataSource( e.NewValue as IEnumerable<UIElement> );
        }

        private static void GridColumnsPropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs e ) {
            var control = (PluginsLayoutControl)obj;
            control.SetGridColumns( e.NewValue as IEnumerable<ColumnDefinition> );
        }

        private static void GridRowsPropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs e ) {
            var control = (PluginsLayoutControl)obj;
            control.SetGridRows( e.NewValue as IEnumerable<RowDefinition> );
        }

        private static void MenuDataSourcePropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs e ) {
            var control = (PluginsLayoutControl)obj;
            control.SetMenuDataSource( e.NewValue as IEnumerable );
        }

        private static void ToolBarDataSourcePropertyChangedCallback( DependencyObject obj, DependencyPropertyChangedEventArgs e ) {
            var control = (PluginsLayoutControl)obj;
            control.SetToolBarDataSource( e.NewValue as IEnumerable<UIElement> );
        }

        #endregion //DependencyProperty

        #region RenderSizeChange

        /// <summary>
        /// Width sharing runs only once the template has supplied the grid; before that, size
        /// changes are ignored.
        /// </summary>
        protected override void OnRenderSizeChanged( SizeChangedInfo sizeInfo ) {
            base.OnRenderSizeChanged( sizeInfo );

            if ( Grid != null ) {
                UpdateGridRows( sizeInfo, Grid );
            }
        }

        #endregion //RenderSizeChange

        #endregion //Event Callbacks
    }
}
