using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	/// <summary>
	/// Only the position id of the stop is used as the key.
	/// </summary>
	internal sealed class AssemblyAttribute
	{
		public AssemblyAttribute()
		{
		}

		public PathStack FreeComponent(TrailingStopDTO stop)
		{
			return new PathStack(PackageEditorTreeNodeEditor.FreeDatabase(9883), new PositionIdParameters<Guid>(stop.PositionId));
		}
	}
}
