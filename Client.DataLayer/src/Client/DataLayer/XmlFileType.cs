/*
 * Builds one SqlQuery from a PositionDTO passed whole as the parameter source, for a statement
 * distinct from AddinEventArgs'.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class XmlFileType
	{
		public XmlFileType()
		{
		}

		public SqlQuery FreeComponent(PositionDTO position)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(1352), (object)position);
		}
	}
}
