using System.ComponentModel.Composition;
using System.Reflection;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts.Settings.Models;
using GarsaVik.Client.Contracts.Settings.Model;
namespace GarsaVik.Client.Contracts.Settings
{
    [DataContract]
    public class ClientSettingsCollection
    {
private PositionWatchSettings _positionWatchSettings;
private HistoryOrdersSettings _historyOrdersSettings;
private LogsSettings _logsSettings;
private ImmediateExecutionSettings _immediateExecutionSettings;
private WindowOrderManagementSettings _windowOrderManagementSettings;
/// <summary>
/// Every settings property is filled with a fresh instance from the start, so consumers never see a
/// null group.
/// </summary>
public ClientSettingsCollection()
{
 CreateMissingSettings();
}
[Export(typeof (IPositionWatchSettings))]
[DataMember]
private PositionWatchSettings PositionWatchSettings
{
 get
 {
  return _positionWatchSettings;
 }
 set
 {
  _positionWatchSettings = value;
 }
}
[DataMember]
[Export(typeof (IHistoryOrdersSettings))]
private HistoryOrdersSettings HistoryOrdersSettings
{
 get
 {
  return _historyOrdersSettings;
 }
 set
 {
  _historyOrdersSettings = value;
 }
}
[Export(typeof (ILogsSettings))]
[DataMember]
private LogsSettings LogsSettings
{
 get
 {
  return _logsSettings;
 }
 set
 {
  _logsSettings = value;
 }
}
[Export(typeof (IImmediateExecutionSettings))]
[DataMember]
public ImmediateExecutionSettings ImmediateExecutionSettings
{
 get
 {
  return _immediateExecutionSettings;
 }
 set
 {
  _immediateExecutionSettings = value;
 }
}

[Export(typeof (IWindowOrderManagementSettings))]
[DataMember]
public WindowOrderManagementSettings WindowOrderManagementSettings
{
 get
 {
  return _windowOrderManagementSettings;
 }
 set
 {
  _windowOrderManagementSettings = value;
 }
}

/// <summary>
/// Walks the public and non-public instance properties and assigns a new instance to each one whose
/// value is null. Groups that already have a value are kept.
/// </summary>
private void CreateMissingSettings()
{
 foreach (PropertyInfo info in ConfigHelper.FreeDatabase(StubProvider.ClearSymbol(this), BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
 {
  if (TreeNode.FreeDatabase(info, this) == null)
  {
   FormTable.FreeDatabase(info, this, SolutionScope.FreeDatabase(BuilderToken.FreeDatabase(info)));
  }
 }
}
/// <summary>
/// DataContract deserialization skips constructors. Running this before members are read supplies
/// defaults for any group missing from older saved data, and stored values then overwrite them.
/// </summary>
[OnDeserializing]
private void OnDeserializing(StreamingContext context)
{
 CreateMissingSettings();
}
}
    [DataContract]
    public class ImmediateExecutionSettings : IImmediateExecutionSettings
    {
/// <summary>
/// Lot starts at 0. A Deviation of -1 is the unset value, and both enabled flags default to true.
/// </summary>
[DataMember]
private decimal _lot;
[DataMember]
private bool _isSpreadEnabled = true;
[DataMember]
private bool _isWindowsEnabled = true;
[DataMember]
private int _deviation = -1;
public bool IsSpreadEnabled
{
 get
 {
  return _isSpreadEnabled;
 }
 set
 {
  _isSpreadEnabled = value;
 }
}
public bool IsWindowsEnabled
{
 get
 {
  return _isWindowsEnabled;
 }
 set
 {
  _isWindowsEnabled = value;
 }
}
public decimal Lot
{
 get
 {
  return _lot;
 }
 set
 {
  _lot = value;
 }
}
public int Deviation
{
 get
 {
  return _deviation;
 }
 set
 {
  _deviation = value;
 }
}
bool IImmediateExecutionSettings.FreeComponent { get { return IsSpreadEnabled; } set { IsSpreadEnabled = value; } }
bool IImmediateExecutionSettings.FreeDatabase { get { return IsWindowsEnabled; } set { IsWindowsEnabled = value; } }
decimal IImmediateExecutionSettings.ClearSymbol { get { return Lot; } set { Lot = value; } }
int IImmediateExecutionSettings.SortProcess { get { return Deviation; } set { Deviation = value; } }
}
}
