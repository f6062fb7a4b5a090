/*
 * Builds one SqlQuery from a MoneyTransferLogDTO, passing the whole object as the parameter source
 * for a fixed statement.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class MemoryDictionary
	{
		public MemoryDictionary()
		{
		}

		public SqlQuery FreeComponent(MoneyTransferLogDTO log)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(4958), (object)log);
		}
	}
}
