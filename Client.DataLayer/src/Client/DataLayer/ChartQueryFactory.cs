/*
 * Static factory for the chart query builders: by-id reads, delete, and the two ChartDTO-based
 * builders. Each call returns a new, stateless instance.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ChartQueryFactory
	{
		public ChartQueryFactory()
		{
		}

		public static ChartByIdQueries FreeComponent()
		{
			return new ChartByIdQueries();
		}

		public static ProjectConverter FreeDatabase()
		{
			return new ProjectConverter();
		}

		public static ProcessStack ClearSymbol()
		{
			return new ProcessStack();
		}

		public static DeleteChartQuery SortProcess()
		{
			return new DeleteChartQuery();
		}
	}
}
