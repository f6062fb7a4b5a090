using System;
using GarsaVik.Client.Contracts.Chart;
namespace Client.Contracts
{
    public sealed class DeviceEventArgs : EventArgs
    {
private ToolStatus _status;
/// <summary>
/// Carries the status reported by a data-service event.
/// </summary>
public DeviceEventArgs(ToolStatus status)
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
