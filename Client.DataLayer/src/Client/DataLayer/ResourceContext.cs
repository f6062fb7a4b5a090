/*
 * Builds one SqlQuery from an OrderDTO passed whole as the parameter source, like DatabaseSettings
 * but with another statement.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ResourceContext
	{
		public ResourceContext()
		{
		}

		public SqlQuery FreeComponent(OrderDTO order)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(6574), (object)order);
		}
	}
}
