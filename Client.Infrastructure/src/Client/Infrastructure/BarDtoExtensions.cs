using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.MarketData;
using Model.Client;
using Proxy.Api.Bars.DTO;
using Proxy.Api.Bars.Enum;

namespace Client.Infrastructure
{
	/// <summary>
	/// Extension methods that convert between the bars server's DTOs and the client's bars and periods.
	/// </summary>
	internal static class BarDtoExtensions
	{
		/// <summary>
		/// The server numbers the periods from 1, the client from 0, in the same order.
		/// </summary>
		public static BarPeriod ToBarPeriod(this PeriodType periodType)
		{
			return (BarPeriod)(periodType + 1);
		}

		public static PeriodType ToModel(this BarPeriod barPeriod)
		{
			return (PeriodType)(barPeriod - 1);
		}

		public static Bar ToModel(this BarDto bar)
		{
			return new Bar(bar.Time, bar.Open, bar.Close, bar.High, bar.Low, (int)bar.Volume);
		}

		public static IList<Bar> ToBars(this List<BarDto> bars)
		{
			return bars.Select(ToModel).ToList();
		}

		public static DateFrameDto[] ToDateFrames(this IEnumerable<DateFrame> rangePeriods)
		{
			return rangePeriods.Select(range => new DateFrameDto { DateStart = range.Start, Frames = range.Frames }).ToArray();
		}
	}
}
