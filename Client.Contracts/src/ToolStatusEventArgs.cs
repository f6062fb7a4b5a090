using System;
using GarsaVik.Client.Contracts.Chart;
namespace Client.Contracts
{
    public sealed class ToolStatusEventArgs : EventArgs
    {
private ToolStatus _status;
/// <summary>
/// Carries the status a chart tool reports (new, drawing, selected, moved).
/// </summary>
public ToolStatusEventArgs(ToolStatus status)
{
 Status = status;
}
public ToolStatus Status
{
 get
 {
  return _status;
 }
 private set
 {
  _status = value;
 }
}
}
}
