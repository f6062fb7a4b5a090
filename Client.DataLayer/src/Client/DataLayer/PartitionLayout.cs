/*
 * Builds one SqlQuery that binds a Guid as the position id through PositionIdParameters, for its
 * own fixed statement text.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class PartitionLayout
	{
		public PartitionLayout()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(5350), new PositionIdParameters<Guid>(id));
		}
	}
}
