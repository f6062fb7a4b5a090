/*
 * Builds one SqlQuery for a TrailingStopDTO. Only its PositionId is bound, so the stop's other
 * fields play no part.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class DeleteTrailingStopQuery
	{
		public DeleteTrailingStopQuery()
		{
		}

		public SqlQuery FreeComponent(TrailingStopDTO stop)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9883), new PositionIdParameters<Guid>(stop.PositionId));
		}
	}
}
