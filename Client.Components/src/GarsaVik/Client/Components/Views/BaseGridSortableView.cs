/*
 * Base user control that keeps a derived view's grid sort in step with the view model's
 * Settings.SortInfo, which holds one sort column. The constructor sets the DataContext; when the
 * view model implements IGridSortableViewModel, it also subscribes to column changes in its
 * settings. On the first Initialized event, the grid's StartSorting is hooked and the stored sort
 * is applied. From then on, the grid's last sort entry is written to the settings whenever sorting
 * starts, and the stored sort is pushed back to the grid when the settings report a column change.
 * Derived classes supply GridControl, which must exist by Initialized.
 */
using System;
using System.Windows;
using GarsaVik.Client.Contracts.Settings.Models;
using GarsaVik.Client.LayoutControls.Tools.DxGrid;

namespace GarsaVik.Client.Components.Views
{
    public abstract class BaseGridSortableView : System.Windows.Controls.UserControl, IDisposable
    {
        private readonly ViewModel.Common.IGridSortableViewModel viewModel;

        protected BaseGridSortableView(object viewModel)
        {
            DataContext = viewModel;
            this.viewModel = viewModel as ViewModel.Common.IGridSortableViewModel;

            if (this.viewModel != null)
            {
                this.viewModel.Settings.GridColumnChanged += SettingsOnGridColumnChanged;
            }

            Initialized += OnInitialized;
        }

        private void OnInitialized(object sender, EventArgs eventArgs)
        {
            // Detaches itself so the setup runs only once.
            Initialized -= OnInitialized;
            GridControl.StartSorting += GridControlOnStartSorting;
            ApplySortInfo();
        }

        protected abstract DxGridControl GridControl { get; }

        protected virtual void GridControlOnStartSorting(object sender, RoutedEventArgs e)
        {
            if (viewModel != null)
            {
                // Stores the grid's last sort entry, or null when the grid has no sort columns.
                viewModel.Settings.SortInfo = GridControl.SortInfo.Count > 0 ? GetLastSortInfo() : (GridSortInfo?)null;
            }
        }

        private GridSortInfo GetLastSortInfo()
        {
            // Only the last entry is kept: after sorting by A and then B, B is stored.
            return SortInfoConverter.GetGridSortInfo(GridControl.SortInfo[GridControl.SortInfo.Count - 1]);
        }

        protected void SettingsOnGridColumnChanged(object sender, EventArgs eventArgs)
        {
            ApplySortInfo();
        }

        private void ApplySortInfo()
        {
            if (viewModel == null)
                return;

            // With no stored sort, the grid's current sort is copied into the settings, if there
            // is one, rather than cleared.
            if (!viewModel.Settings.SortInfo.HasValue)
            {
                if (GridControl.SortInfo.Count > 0)
                    viewModel.Settings.SortInfo = GetLastSortInfo();
                return;
            }

            // Clear and add sit between BeginDataUpdate and EndDataUpdate so the grid re-sorts
            // once; any multi-column sort is replaced by the single stored column.
            GridControl.BeginDataUpdate();
            GridControl.SortInfo.Clear();
            GridControl.SortInfo.Add(SortInfoConverter.ToDxSortInfo(viewModel.Settings.SortInfo.Value));
            GridControl.EndDataUpdate();
        }

        public virtual void Dispose()
        {
            GridControl.StartSorting -= GridControlOnStartSorting;

            if (viewModel != null)
            {
                viewModel.Settings.GridColumnChanged -= SettingsOnGridColumnChanged;
            }
        }

        /// <summary>
        /// Converts between the DevExpress sort type and the settings sort type by copying the
        /// field name and sort order.
        /// </summary>
        private static class SortInfoConverter
        {
            public static GridSortInfo GetGridSortInfo(DevExpress.Xpf.Grid.GridSortInfo info)
            {
                return new GridSortInfo(info.FieldName, info.SortOrder);
            }

            public static DevExpress.Xpf.Grid.GridSortInfo ToDxSortInfo(GridSortInfo sortInfo)
            {
                return new DevExpress.Xpf.Grid.GridSortInfo(sortInfo.FieldName, sortInfo.SortDirection);
            }
        }
    }
}
