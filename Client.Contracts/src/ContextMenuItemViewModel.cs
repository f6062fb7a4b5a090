using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Client.Contracts.Model;
namespace Client.Contracts
{
    /// <summary>
    /// Bindable context-menu entry. Each setter raises PropertyChanged only when the value actually
    /// changes, and it starts out enabled.
    /// </summary>
    public class ContextMenuItemViewModel : INotifyPropertyChanged
    {
private ICommand _command;
private object _commandParameter;
private object _content;
private bool _isChecked;
private object _toolTip;
private object _tag;
private bool _isEnabled = true;
public ICommand Command
{
 get
 {
  return _command;
 }
 set
 {
  // Reference comparison: an equal but distinct command still counts as a change.
  if (_command == value)
  {
   return;
  }
  _command = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(88));
 }
}
public object CommandParameter
{
 get
 {
  return _commandParameter;
 }
 set
 {
  if (_commandParameter == value)
  {
   return;
  }
  _commandParameter = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(103));
 }
}
public object Content
{
 get
 {
  return _content;
 }
 set
 {
  if (_content == value)
  {
   return;
  }
  _content = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(136));
 }
}
public bool IsChecked
{
 get
 {
  return _isChecked;
 }
 set
 {
  if (_isChecked == value)
  {
   return;
  }
  _isChecked = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(151));
 }
}
public bool IsEnabled
{
 get
 {
  return _isEnabled;
 }
 set
 {
  if (_isEnabled == value)
  {
   return;
  }
  _isEnabled = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(170));
 }
}
public object ToolTip
{
 get
 {
  return _toolTip;
 }
 set
 {
  if (_toolTip == value)
  {
   return;
  }
  _toolTip = value;
  OnPropertyChanged(ComponentLayout.FreeDatabase(189));
 }
}
public object Tag
{
 get
 {
  return _tag;
 }
 set
 {
  // Tag raises no change notification, so bindings to it do not refresh.
  _tag = value;
 }
}

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property name when none is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
{
 PropertyChangedEventHandler handler = this.PropertyChanged;
 if (handler != null)
 {
  DialogProvider.FreeDatabase(handler, this,
PackageDictionary.FreeDatabase(propertyName));
 }
}
}
}
