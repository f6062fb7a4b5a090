/*
 * Builds one SqlQuery that binds the given Guid as a position id through PositionIdParameters, for
 * a fixed statement.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class EmulatorSet
	{
		public EmulatorSet()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(7626), new PositionIdParameters<Guid>(id));
		}
	}
}
