/*
 * Builds a parameterless SqlQuery from a fixed statement. ToolStyleQueryFactory.ReduceAssistant
 * creates its instances.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class GetAllToolStylesQuery
	{
		public GetAllToolStylesQuery()
		{
		}

		public SqlQuery FreeComponent()
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9531));
		}
	}
}
