/*
 * Builds one SqlQuery from a MoneyTransferLogDTO passed whole, like MemoryDictionary but selecting
 * another statement text.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class VectorSettings
	{
		public VectorSettings()
		{
		}

		public SqlQuery FreeComponent(MoneyTransferLogDTO log)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(4580), (object)log);
		}
	}
}
