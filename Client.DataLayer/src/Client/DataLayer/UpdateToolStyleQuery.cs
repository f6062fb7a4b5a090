/*
 * Builds a SqlQuery from a ToolStyleDTO that binds only TypeName and Data, so TypeNameProp is not
 * part of this statement.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class UpdateToolStyleQuery
	{
		public UpdateToolStyleQuery()
		{
		}

		public SqlQuery FreeComponent(ToolStyleDTO style)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(9768), new ToolStyleParameters<string, string>(style.TypeName, style.Data));
		}
	}
}
