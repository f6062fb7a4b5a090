/*
 * Serializable position-watch settings; all sorting state comes from GridSortableSettings, and
 * this class adds no members of its own.
 */
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts.TimeFrameControl;
using GarsaVik.Client.Contracts.Settings.Model;

namespace GarsaVik.Client.Contracts.Settings
{
	[DataContract]
    internal sealed class PositionWatchSettings : GridSortableSettings, IPositionWatchSettings, IGridSortableSettings
	{
		public PositionWatchSettings()
		{
		}
	}
}
