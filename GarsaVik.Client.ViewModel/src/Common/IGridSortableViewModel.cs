/*
 * Marks a view model that exposes sortable grid settings through one property.
 */
using Client.Contracts;

namespace GarsaVik.Client.ViewModel.Common
{
    public interface IGridSortableViewModel
    {
        IGridSortableSettings Settings { get; }
    }
}
