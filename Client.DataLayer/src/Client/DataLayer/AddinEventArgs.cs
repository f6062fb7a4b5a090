/*
 * Pairs a fixed statement text with a whole PositionDTO, passed as the parameter object, to build
 * one SqlQuery.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class AddinEventArgs
	{
		public AddinEventArgs()
		{
		}

		public SqlQuery FreeComponent(PositionDTO position)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(8789), (object)position);
		}
	}
}
