using Client.Contracts.Model;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using Model;
namespace Client.Contracts
{
    /// <summary>
    /// Published when the workspace changes, with the selected tab item and the selected workspace tab.
    /// </summary>
    public sealed class WorkspaceTabSelectedEvent : DomainEvent
    {
private WorkspaceTab _tab;
public WorkspaceTabSelectedEvent(ExTabItem item, WorkspaceTab tab)
{
 Data = item;
 Tab = tab;
}
public WorkspaceTab Tab
{
 get
 {
  return _tab;
 }
 private set
 {
  _tab = value;
 }
}
public ExTabItem Data
{
 get;
 private set;
}
}
}
