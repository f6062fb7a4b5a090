using System;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts.Settings.Models;
namespace GarsaVik.Client.Contracts.Settings.Model
{
    [DataContract]
    internal abstract class GridSortableSettings : IGridSortableSettings
    {
        private GridSortInfo? _sortInfo;

        [DataMember]
        public GridSortInfo? SortInfo
        {
 get
 {
     return _sortInfo;
 }
 // Ignores assignments that leave the value unchanged, so the event fires only on a real change.
 // Two nulls count as equal; a null and a value do not.
 set
 {
     GridSortInfo? current = _sortInfo;
     GridSortInfo? newValue = value;
     if (DockingPaneManager.FreeDatabase(ref current) == DockingPaneManager.FreeDatabase(ref newValue) && (!DockingPaneManager.FreeDatabase(ref current) ||
GridSortInfo.FreeComponent(PageToken.FreeDatabase(ref current), PageToken.FreeDatabase(ref newValue))))
     {
         return;
     }
     _sortInfo = value;
     if (SortInfoChanged != null)
     {
         // The event is raised with null sender and args.
         ActionAttribute.FreeDatabase(SortInfoChanged, null, null);
     }
 }
}
protected GridSortableSettings()
{
}

        public event EventHandler SortInfoChanged;
        event EventHandler IGridSortableSettings.GridColumnChanged { add { SortInfoChanged += value; } remove { SortInfoChanged -= value; } }
    }
    [DataContract]
    internal sealed class LogsSettings : GridSortableSettings, ILogsSettings, IGridSortableSettings
    {
}
[DataContract]
internal sealed class HistoryOrdersSettings : GridSortableSettings, IHistoryOrdersSettings, IGridSortableSettings
{
}
}
