/*
 * Builds a SqlQuery from a ChartDTO, binding Id, InstrumentId, Period, PeriodCount, PriceType,
 * Name and Data in that order. ProjectConverter binds the same list.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ProcessStack
	{
		public ProcessStack()
		{
		}

		public SqlQuery FreeComponent(ChartDTO chart)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(4024), new ChartParameters<Guid, Guid, int, int, int, string, string>(chart.Id, chart.InstrumentId, chart.Period, chart.PeriodCount, chart.PriceType, chart.Name, chart.Data));
		}
	}
}
