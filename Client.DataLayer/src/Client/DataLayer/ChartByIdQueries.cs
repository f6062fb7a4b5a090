/*
 * Builds two SqlQuery objects for a chart Guid. Both bind the id through IdParameters and differ
 * only in which statement text is selected.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ChartByIdQueries
	{
		public ChartByIdQueries()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(3453), new IdParameters<Guid>(id));
		}

		public SqlQuery FreeDatabase(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(3621), new IdParameters<Guid>(id));
		}
	}
}
