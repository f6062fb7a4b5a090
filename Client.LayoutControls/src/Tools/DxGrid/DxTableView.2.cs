/*
 * Extends the DevExpress TableView with a MergeCells dependency property. Cell presenters read
 * this property to decide whether column-span merging runs.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
	public class DxTableView : TableView
	{
		/// <summary>
		/// Режим обьединения ячеек
		/// </summary>
		public MergeCellsMode MergeCells
		{
			get { return (MergeCellsMode)GetValue(MergeCellsProperty); }
			set { SetValue(MergeCellsProperty, value); }
		}

		/// <summary>
		/// Defaults to ColumnSpan, which is the only mode that
		/// GridCellContentPresenter.CellDataChanged acts on.
		/// </summary>
		public static readonly DependencyProperty MergeCellsProperty =
			DependencyProperty.Register("MergeCells", typeof(MergeCellsMode),
				typeof(DxTableView), new PropertyMetadata(MergeCellsMode.ColumnSpan));
	}
}
