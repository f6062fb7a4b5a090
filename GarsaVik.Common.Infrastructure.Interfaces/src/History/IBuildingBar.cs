/*
 * Contract for a mutable price bar of one instrument, holding its period settings, start time,
 * open, close, max and min prices, volume and tick count, with EndTime readable only.
 */
using System;
using GarsaVik.Common.Infrastructure.Interfaces.Global;

namespace GarsaVik.Common.Infrastructure.Interfaces.History
{
	public interface IBuildingBar
	{
		Guid InstrumentID { get; set; }

		BarPeriod BarPeriod { get; set; }

		int PeriodsCount { get; set; }

		DateTime StartTime { get; set; }

		DateTime EndTime { get; }

		double OpenPrice { get; set; }

		double ClosePrice { get; set; }

		double MaxPrice { get; set; }

		double MinPrice { get; set; }

		double Volume { get; set; }

		int TicksCount { get; set; }
	}
}
