/*
 * Builds a SqlQuery from a ToolStyleDTO, binding TypeName, TypeNameProp and Data in that order.
 * Unlike UpdateToolStyleQuery, it includes TypeNameProp.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class InsertToolStyleQuery
	{
		public InsertToolStyleQuery()
		{
		}

		public SqlQuery FreeComponent(ToolStyleDTO style)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9580), new ToolStylePropertyParameters<string, string, string>(style.TypeName, style.TypeNameProp, style.Data));
		}
	}
}
