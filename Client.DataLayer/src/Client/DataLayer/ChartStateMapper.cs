/*
 * Turns stored chart rows into ChartInfo objects and back. ToChartInfo first reads the row's Data
 * XML in the current ChartState layout. If that read fails, or the first series colour passes an
 * old-format test, it reads the XML again in the ChartStateOld layout and converts it. If either
 * read throws, it builds a bare state from the row's own columns. AssignSeriesKeys,
 * ResetBinaryIndicatorSeries and FixParameterTypeNames then patch the state before ChartInfo is
 * built. ToChartDto serializes the chart's current state back into Data and copies the header
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Indicators;
using Mappers = GarsaVik.Client.DataLayer.Infrastructure.Dapper.Mappers;

namespace Client.DataLayer
{
	static class ChartStateMapper
	{
		/// <summary>
		/// The serializers are built once and reused. Only the writer lists IndicatorState and
		/// SeriesState as extra known types; the two readers do not.
		/// </summary>
		private static readonly XmlSerializer stateSerializer = new XmlSerializer(typeof(ChartState));
		private static readonly XmlSerializer oldStateSerializer = new XmlSerializer(typeof(Mappers.ChartStateOld));
		private static readonly XmlSerializer stateWriter = new XmlSerializer(typeof(ChartState), new[] { typeof(IndicatorState), typeof(SeriesState) });

		/// <summary>
		/// indicatorsManager may be null, in which case series keys are left as stored. tools
		/// defaults to null and is passed straight to ChartInfo.
		/// </summary>
		public static ChartInfo ToChartInfo(
			this ChartDTO chart,
			MemorySet memorySet,
			IInstrumentPool instrumentPool,
			IBarSeriesFactory barSeriesFactory,
			IIndicatorsManager indicatorsManager,
			IEnumerable<IChartTool> tools = null)
		{
			ChartState state = default(ChartState);
			// This outer catch covers both reads and the conversion. A failure anywhere yields a
			// header-only state with no indicators or tools.
			try
			{
				var isOldFormat = false;
				try
				{
					using (var reader = new System.IO.StringReader(chart.Data))
						state = (ChartState) stateSerializer.Deserialize(reader);
					// Old-format test on the first series colour: it is parsed as hex, shifted
					// right 16 bits and cast to a byte. For example "FF020000" gives 0xFF02, then
					// byte 0x02, which is below 4, so the old reader is used.
					if (state.Indicators.Length > 0 && state.Indicators[0].Series.Length > 0
					    && (byte) (uint.Parse(state.Indicators[0].Series[0].Color, System.Globalization.NumberStyles.HexNumber) >> 16) < byte.MinValue + 4)
						isOldFormat = true;
				}
				catch (Exception)
				{
					// Any exception in the current-format read sends the data to the old reader.
					// That includes invalid XML, null Indicators or Series arrays, and a colour
					// that is not hex.
					isOldFormat = true;
				}
				if (isOldFormat)
				{
					Mappers.ChartStateOld oldState;
					using (var reader = new System.IO.StringReader(chart.Data))
						oldState = (Mappers.ChartStateOld) oldStateSerializer.Deserialize(reader);
					var indicators = new List<IndicatorState>();
					// A null Indicators or Series array in the old data throws here and falls
					// through to the header-only state.
					foreach (Mappers.IndicatorState oldIndicator in oldState.Indicators)
					{
						Mappers.SeriesState[] oldSeries = oldIndicator.Series;
						var series = oldSeries.Select(ConvertSeriesState).ToArray();
						indicators.Add(new IndicatorState
						{
							IndicatorInfoId = oldIndicator.IndicatorInfoId,
							IndicatorLevels = oldIndicator.IndicatorLevels,
							IndicatorScales = oldIndicator.IndicatorScales,
							Parameters = oldIndicator.Parameters,
							IndicatorSectionId = oldIndicator.IndicatorSectionId,
							Series = series
						});
					}
					// The old layout has no price type, so converted states always get
					// PriceType.Sum.
					state = new ChartState
					{
						Id = oldState.Id,
						Indicators = indicators.ToArray(),
						InstrumentId = oldState.InstrumentId,
						Name = oldState.Name,
						PeriodCount = oldState.PeriodCount,
						PeriodType = oldState.PeriodType,
						PriceType = PriceType.Sum,
						Tools = oldState.Tools
					};
				}
			}
			catch (Exception)
			{
				// Fallback state built from the row's columns. Its Indicators are left unset, so
				// the patch steps below return early for it.
				state = new ChartState
				{
					Id = chart.Id,
					InstrumentId = chart.InstrumentId,
					PeriodType = (PeriodType)chart.Period,
					PeriodCount = chart.PeriodCount,
					PriceType = (PriceType)chart.PriceType,
					Name = chart.Name
				};
			}
			// These three steps run on every path and change the indicator, series and parameter
			// objects in place.
			AssignSeriesKeys(state, indicatorsManager);
			ResetBinaryIndicatorSeries(state);
			FixParameterTypeNames(state);
			return new ChartInfo(state, memorySet, instrumentPool, barSeriesFactory, indicatorsManager, tools);
		}

		public static ChartDTO ToChartDto(this ChartInfo chartInfo)
		{
			// The state is fetched through the explicit IStateful<ChartState> interface.
			ChartState state = ((IStateful<ChartState>)chartInfo).GetState();
			using (var writer = new System.IO.StringWriter())
			{
				ChartStateMapper.stateWriter.Serialize(writer, state);
				// Name comes from the serialized state; the other columns come from chartInfo.
				return new ChartDTO
				{
					Id = chartInfo.Id,
					InstrumentId = chartInfo.InstrumentId,
					Period = (int)chartInfo.Period.Type,
					PeriodCount = chartInfo.Period.Count,
					PriceType = (int)chartInfo.PriceType,
					Name = state.Name,
					Data = writer.ToString()
				};
			}
		}

		/// <summary>
		/// Fills only series whose Key is empty. The key is the Key of the indicator info's series
		/// property with the same Name, or the series Name when there is no match. SingleOrDefault
		/// throws if two properties share that name.
		/// </summary>
		private static void AssignSeriesKeys(ChartState state, IIndicatorsManager indicatorsManager)
		{
			if (state.Indicators == null || indicatorsManager == null)
				return;
			foreach (var indicator in state.Indicators)
			{
				if (indicator?.Series == null)
					continue;
				foreach (var series in indicator.Series)
				{
					if (series == null)
						continue;
					if (!string.IsNullOrEmpty(series.Key))
						continue;
					if (indicatorsManager.IndicatorInfos == null)
						continue;
					var indicatorInfo = indicatorsManager.IndicatorInfos[indicator.IndicatorInfoId];
					var properties = indicatorInfo.SeriesProperties?.SingleOrDefault(s => s.Name == series.Name);
					series.Key = properties == null ? series.Name : properties.Key;
				}
			}
		}

		/// <summary>
		/// For indicators whose id Common.IsBinaryIndicatorId accepts, every series is forced to
		/// plain solid bars with no pixel shift and no symbol, whatever was stored.
		/// </summary>
		private static void ResetBinaryIndicatorSeries(ChartState state)
		{
			if (state.Indicators == null)
				return;
			foreach (var indicator in state.Indicators)
			{
				if (!Common.IsBinaryIndicatorId(indicator.IndicatorInfoId))
					continue;
				if (indicator.Series != null)
				{
					foreach (var series in indicator.Series)
					{
						series.PixelShift = 0;
						series.CharCode = CharCode.Nothing;
						series.DashStyle = LineDashStyle.Solid;
						series.Style = SeriesStyle.Bars;
					}
				}
			}
		}

		/// <summary>
		/// Rewrites the old namespace prefix in each stored parameter TypeName to the
		/// GarsaVik.Indicators prefix. Names without the prefix stay unchanged.
		/// </summary>
		private static void FixParameterTypeNames(ChartState state)
		{
			if (state.Indicators == null)
				return;
			foreach (var indicator in state.Indicators)
			{
				if (indicator.Parameters == null)
					continue;
				foreach (var parameter in indicator.Parameters)
					parameter.TypeName = parameter.TypeName.Replace("ZENDALIX.BigBlack.Indicators", "GarsaVik.Indicators");
			}
		}

		/// <summary>
		/// FractalsTop and FractalsBottom both become Symbol, with PixelShift -16 and 20
		/// respectively. Every other style maps to the current enum member of the same name, and
		/// Enum.Parse throws if none exists. The colour passes through Common.ToUint and then
		/// Common.FromUint.
		/// </summary>
		private static SeriesState ConvertSeriesState(Mappers.SeriesState oldSeries)
		{
			var series = new SeriesState
			{
				CharCode = oldSeries.CharCode,
				DashStyle = oldSeries.DashStyle,
				Name = oldSeries.Name,
				Style = oldSeries.Style == Mappers.SeriesStyle.FractalsTop ? GarsaVik.Model.Programming.Indicators.SeriesStyle.Symbol : oldSeries.Style == Mappers.SeriesStyle.FractalsBottom ? GarsaVik.Model.Programming.Indicators.SeriesStyle.Symbol : (GarsaVik.Model.Programming.Indicators.SeriesStyle) Enum.Parse(typeof(GarsaVik.Model.Programming.Indicators.SeriesStyle), oldSeries.Style.ToString()),
				Width = oldSeries.Width
			};
			var color = Common.ToUint(oldSeries.Color);
			series.Color = Common.FromUint(ref color);
			series.PixelShift = oldSeries.Style == Mappers.SeriesStyle.FractalsTop ? -16 : oldSeries.Style == Mappers.SeriesStyle.FractalsBottom ? 20 : 0;
			return series;
		}
	}
}
