/*
 * Contract for grid settings with a nullable GridSortInfo, so a grid may have no sort, and a
 * column-change event.
 */
using System;
using GarsaVik.Client.Contracts.Settings.Models;

namespace Client.Contracts {
    public interface IGridSortableSettings {
        GridSortInfo? SortInfo {
            get;
            set;
        }
        event EventHandler GridColumnChanged;
    }
}
