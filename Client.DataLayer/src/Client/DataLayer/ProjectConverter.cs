/*
 * Builds a SqlQuery from a ChartDTO with the same seven bound fields as ProcessStack. Only the
 * statement text differs, so keep both argument lists in step.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ProjectConverter
	{
		public ProjectConverter()
		{
		}

		public SqlQuery FreeComponent(ChartDTO chart)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(3706), new ChartParameters<Guid, Guid, int, int, int, string, string>(chart.Id, chart.InstrumentId, chart.Period, chart.PeriodCount, chart.PriceType, chart.Name, chart.Data));
		}
	}
}
