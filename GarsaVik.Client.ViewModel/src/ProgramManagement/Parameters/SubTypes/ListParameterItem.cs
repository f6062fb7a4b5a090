/*
 * Display text, tooltip and underlying value for one entry of a list parameter.
 */
using System;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Model.Programming;
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
  public sealed class ListParameterItem : IListParameterItem, ICloneable
  {
    public ListParameterItem(string text, object value)
    {
      Text = text;
      Value = value;
    }

    public string Text { get; set; }

    public object ToolTip { get; set; }

    public object Value { get; set; }

    /// <summary>
    /// The clone refers to the same Value and ToolTip objects as the source item.
    /// </summary>
    public object Clone()
    {
      return new ListParameterItem(Text, Value) { ToolTip = ToolTip };
    }
  }
}
