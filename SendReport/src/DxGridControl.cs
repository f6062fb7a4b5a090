using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;

namespace SendReport
{
	/// <summary>
	/// A GridControl that resets the scroll offset when all rows fit after an update.
	/// </summary>
	public class DxGridControl : GridControl
	{
		internal GridColumnCollection SourceColumns { get; private set; }

		/// <summary>
		/// Конструктор.
		/// </summary>
		public DxGridControl()
		{
			// The weak subscription keeps the manager from holding the grid alive. SourceColumns
			// stays null until Columns first changes.
			CollectionChangedEventManager.AddHandler(Columns, OnColumnsCollectionChanged);
		}

		#region update rows

		protected override void OnUpdateRowsCore()
		{
			base.OnUpdateRowsCore();
			FixVerticalOffset();
		}

		private void FixVerticalOffset()
		{
			// The fix of vertical offset after UpdateRows action (view.BestFit or bindingSource.DataSouce = null...)
			// when all data fit perfectly on screen, but vertical offset isn't equals 0.
			var presenter = View.ScrollContentPresenter as ScrollContentPresenter;
			if (presenter != null)
			{
				var dataPresenter = presenter.Content as DataPresenter;
				if (dataPresenter != null)
				{
					var dataControlCore = dataPresenter.Content as FrameworkElement;
					if (dataControlCore != null)
					{
						var vInfo = dataPresenter.ScrollInfoCore.VerticalScrollInfo;
						// Resets only when the rows fit the viewport; otherwise the offset is
						// kept.
						if (vInfo.Extent <= vInfo.Viewport)
						{
							dataPresenter.AnimationOffset = 0;
						}
					}
				}
			}
		}

		#endregion

		#region public double GetColumnLeftIndent(GridColumn column)
		/// <summary>
		/// Определяет длину отступа от левого края грида для указанной колонки.
		/// </summary>
		/// <param name="column">Искомая колонка</param>
		/// <returns>Длина отступа с левого края грида</returns>
		public double GetColumnLeftIndent(GridColumn column)
		{
			// Sums the widths of visible columns up to and including the given one, counting NaN
			// widths as 0. Widths 50 and 80 with the second column given yield 130. A column not
			// in Columns runs past the end and throws.
			var i = 0;
			GridColumn currentColumn;
			double leftIndent = 0;
			do
			{
				currentColumn = Columns[i++];
				if (currentColumn.Visible)
				{
					if (!double.IsNaN(currentColumn.ActualDataWidth))
					{
						leftIndent += currentColumn.ActualDataWidth;
					}
				}
			} while (!Equals(currentColumn, column));

			return leftIndent;
		} 
		#endregion

		internal void SetDefaultOrderOfColumns()
		{
			// Batches the VisibleIndex changes into one update.
			BeginInit();
			foreach (var column in Columns.Where(column => column.Visible))
			{
				column.VisibleIndex = SourceColumns.IndexOf(column);
			}
			EndInit();
		}

		private void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Holds the same reference as Columns, so IndexOf gives the position in Columns.
			SourceColumns = Columns;
		}
	}
}
