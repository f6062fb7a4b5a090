/*
 * Static methods that each return a new trailing-stop query builder for insert, delete,
 * per-account select and update.
 */
using GarsaVik.Model;

namespace Client.DataLayer
{
	internal sealed class TrailingStopQueryFactory : QueryFactoryBase
	{
		public static InsertTrailingStopQuery CreateInsertQuery()
		{
			return new InsertTrailingStopQuery();
		}

		public static DeleteTrailingStopQuery CreateDeleteQuery()
		{
			return new DeleteTrailingStopQuery();
		}

		public static GetTrailingStopsQuery CreateSelectQuery()
		{
			// Its query selects every trailing stop of one account.
			return new GetTrailingStopsQuery();
		}

		public static UpdateTrailingStopQuery CreateUpdateQuery()
		{
			return new UpdateTrailingStopQuery();
		}
	}
}
