/*
 * Builds one SqlQuery for a Guid, binding it as the chart id through ChartIdParameters against a
 * fixed statement text.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class GetChartToolsQuery
	{
		public GetChartToolsQuery()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2698), new ChartIdParameters<Guid>(id));
		}
	}
}
