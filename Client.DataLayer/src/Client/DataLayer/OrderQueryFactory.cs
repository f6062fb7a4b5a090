/*
 * Static factory for the order and position query builders: two take an OrderDTO, two bind a
 * position Guid, and one has no parameters. Every method returns a fresh, stateless instance.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class OrderQueryFactory
	{
		public OrderQueryFactory()
		{
		}

		public static EmulatorSet FreeComponent()
		{
			return new EmulatorSet();
		}

		public static DatabaseSettings FreeDatabase()
		{
			return new DatabaseSettings();
		}

		public static FormContext ClearSymbol()
		{
			return new FormContext();
		}

		public static ResourceContext SortProcess()
		{
			return new ResourceContext();
		}

		public static PartitionLayout ShowResource()
		{
			return new PartitionLayout();
		}
	}
}
