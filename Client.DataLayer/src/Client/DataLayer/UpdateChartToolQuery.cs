using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class UpdateChartToolQuery
	{
		public UpdateChartToolQuery()
		{
		}

		/// <summary>
		/// Same argument order as InsertChartToolQuery, but a different stored statement is selected.
		/// </summary>
		public SqlQuery FreeComponent(Guid chartId, ChartToolDTO tool)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(3146), new ChartToolParameters<Guid, Guid, string, string, int>(tool.Id, chartId, tool.TypeName, tool.Data, tool.Order));
		}
	}
}
