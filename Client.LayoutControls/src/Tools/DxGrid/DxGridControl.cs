/*
 * A DevExpress grid that lets columns fill the width after each row update when nothing needs
 * horizontal scrolling. It can also total column widths and put visible columns back into a
 * remembered order. SourceColumns holds whatever Columns returned at its last change and stays
 * null until the first change, and RestoreColumnsOrder reads it.
 */
namespace GarsaVik.Client.LayoutControls.Tools.DxGrid
{
	using DevExpress.Xpf.Grid;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	public      class DxGridControl : GridControl
	{
		private GridColumnCollection _sourceColumn;

		public DxGridControl()
		{
			this.Columns.CollectionChanged += OnColumnsCollectionChanged;
		}

		internal GridColumnCollection SourceColumns
		{
			get { return this._sourceColumn; }
			private set
			{
				this._sourceColumn = value;
			}
		}

		protected override void OnUpdateRowsCore()
		{
			base.OnUpdateRowsCore();
			UpdateWidthes();
		}

		private void UpdateWidthes()
		{
			// Each step down the visual tree may be missing before the template is applied, so any
			// null ends the method silently.
			ScrollContentPresenter contentPresenter = this.GetFirstChildOfType<ScrollContentPresenter>() as ScrollContentPresenter;
			if (contentPresenter != null)
			{
				DataPresenter presenter = contentPresenter.Content as DataPresenter;
				if (presenter != null)
				{
					FrameworkElement child = presenter.Content as FrameworkElement;
					if(child != null)
					{
						var si = presenter.ScrollInfoCore.HorizontalScrollInfo;
						// Widths are recomputed only when the horizontal extent fits inside the
						// viewport, meaning there is nothing to scroll.
						if (si.Extent <= si.Viewport)
						{
							presenter.UpdateColumnWidthCore(0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds ActualWidth for visible columns from the first up to and including the given one,
		/// skipping NaN widths; with visible widths 100, 80 and 120 and the third column as target,
		/// the result is 300.
		/// </summary>
		public double GetColumnLeftIndent(GridColumn column)
		{
			int index = 0;
			GridColumn col;
			double indent = 0;
			do
			{
				col = this.Columns[index++];
				if (col.Visible)
				{
					if (!double.IsNaN(col.ActualWidth))
					{
						indent += col.ActualWidth;
					}
				}

			} while (col != column);

			return indent;
		}

		internal void RestoreColumnsOrder()
		{
			// Begin and End batch the VisibleIndex changes so the grid refreshes once, and each
			// visible column takes its position in SourceColumns as its index.
			this.BeginDataUpdate();
			var visibleColumns = this.Columns.Where(x => x.Visible);

			foreach (var column in visibleColumns)
			{
				column.VisibleIndex = this.SourceColumns.IndexOf(column);
			}
			this.EndDataUpdate();
		}

		void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.SourceColumns = this.Columns;
		}
	}
}
