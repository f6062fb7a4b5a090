/*
 * Static factory for the money transfer log query builders. One binds an account id, and the other
 * two take a MoneyTransferLogDTO with different statements. Each call returns a new instance.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class MoneyTransferLogQueryFactory : QueryFactoryBase
	{
		public MoneyTransferLogQueryFactory()
		{
		}

		public static GetMoneyTransferLogsQuery FreeComponent()
		{
			return new GetMoneyTransferLogsQuery();
		}

		public static VectorSettings FreeDatabase()
		{
			return new VectorSettings();
		}

		public static MemoryDictionary ClearSymbol()
		{
			return new MemoryDictionary();
		}
	}
}
