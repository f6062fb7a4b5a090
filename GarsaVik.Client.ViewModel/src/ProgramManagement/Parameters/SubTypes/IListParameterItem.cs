/*
 * Describes one item of a list parameter: display text, a tooltip and a value, the last two typed
 * as object and all settable. It extends ICloneable, so an item is copied through Clone, which
 * returns object and needs a cast.
 */
using System;
using GarsaVik.Client.LayoutControls.Localization;
using GarsaVik.Client.LayoutControls.Resources;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Client.Localization;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	public interface IListParameterItem : ICloneable
	{
		string Text { get; set; }
		object ToolTip { get; set; }
		object Value { get; set; }
	}
}
