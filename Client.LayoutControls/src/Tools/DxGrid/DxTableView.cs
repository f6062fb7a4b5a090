/*
 * Extends the grid's TableView with a MergeCells dependency property, which is stored and read
 * through the WPF property system; the class adds no other behaviour.
 */
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Models;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
    public class DxTableView : TableView
    {

        public DxTableView()
        { }

        /// <summary>
        /// Registered once for the type; a view that never sets MergeCells reads ColumnSpan from
        /// this metadata default.
        /// </summary>
        public static readonly DependencyProperty MergeCellsProperty =

    DependencyProperty.Register("MergeCells", typeof(MergeCellsMode), typeof(DxTableView),

        new PropertyMetadata(MergeCellsMode.ColumnSpan)

    );

        public MergeCellsMode MergeCells
        {
            get
            {
                return (MergeCellsMode)GetValue(MergeCellsProperty);
            }
            set
            {
                SetValue(MergeCellsProperty, value);
            }
        }
  
    }
}
