/*
 * Static methods that each return a new query builder for the Bars table; BarCacheRepository takes
 * its select, insert and delete queries from here.
 */
using GarsaVik.Model;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace Client.DataLayer
{
	internal sealed class BarQueryFactory : QueryFactoryBase
	{
		public static GetBarSeriesIdsQuery CreateSelectIdsQuery()
		{
			return new GetBarSeriesIdsQuery();
		}

		public static DeleteBarsQuery CreateDeleteBarsQuery()
		{
			return new DeleteBarsQuery();
		}

		public static GetBarsInRangeQuery CreateSelectInRangeQuery()
		{
			return new GetBarsInRangeQuery();
		}

		public static InsertBarsQuery CreateInsertBarsQuery()
		{
			return new InsertBarsQuery();
		}

		public static DeleteBarSeriesQuery CreateDeleteSeriesQuery()
		{
			return new DeleteBarSeriesQuery();
		}

		/// <summary>
		/// Returns InsertBarQuery, whose FreeComponent takes the instrument id before the bar, the
		/// reverse of InsertBarsQuery.FreeComponent.
		/// </summary>
		public static InsertBarQuery CreateInsertBarQuery()
		{
			return new InsertBarQuery();
		}

		public static DeleteBarsInRangeQuery CreateDeleteInRangeQuery()
		{
			return new DeleteBarsInRangeQuery();
		}
	}
}
