/*
 * Builds a SqlQuery from a chart id and a ChartToolDTO. It binds the tool Id, the chart id,
 * TypeName, Data and Order, in that order, through ChartToolParameters.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class InsertChartToolQuery
	{
		public InsertChartToolQuery()
		{
		}

		public SqlQuery FreeComponent(Guid chartId, ChartToolDTO tool)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2904), new ChartToolParameters<Guid, Guid, string, string, int>(tool.Id, chartId, tool.TypeName, tool.Data, tool.Order));
		}
	}
}
