/*
 * Read-only view of one tick: instrument, price type, time, price, volume and sequence number.
 */
using System;

namespace GarsaVik.Common.Infrastructure.Interfaces.Tick
{
	public interface ITickInfo
	{
		Guid InstrumentID { get; }

		PriceType TickType { get; }

		DateTime Time { get; }

		double Price { get; }

		double Volume { get; }

		long Sequence { get; }
	}
}
