/*
 * Builds one SqlQuery from an OrderDTO, handing the whole object over as the parameter source.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class DatabaseSettings
	{
		public DatabaseSettings()
		{
		}

		public SqlQuery FreeComponent(OrderDTO order)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(5546), (object)order);
		}
	}
}
