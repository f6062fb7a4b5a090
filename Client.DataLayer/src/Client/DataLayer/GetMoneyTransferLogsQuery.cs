/*
 * Builds one SqlQuery for a Guid bound as an account id through AccountIdParameters.
 * MoneyTransferLogQueryFactory.FreeComponent creates it.
 */
using System;
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class GetMoneyTransferLogsQuery
	{
		public GetMoneyTransferLogsQuery()
		{
		}

		public SqlQuery FreeComponent(Guid id)
		{
			return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(4320), new AccountIdParameters<Guid>(id));
		}
	}
}
