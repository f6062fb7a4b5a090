/*
 * Builds one SqlQuery for a chart Guid, binding it through IdParameters against a single fixed
 * statement text.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class DeleteChartQuery
	{
		public DeleteChartQuery()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(3386), new IdParameters<Guid>(id));
		}
	}
}
