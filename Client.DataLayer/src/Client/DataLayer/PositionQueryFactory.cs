/*
 * Static factory for the position query builders: the paged account queries, two PositionDTO-based
 * builders, a parameterless one, and ReferenceFactory. Each method returns a new instance with no
 * shared state.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class PositionQueryFactory : QueryFactoryBase
	{
		public PositionQueryFactory()
		{
		}

		public static PositionPageQueries SortProcess()
		{
			return new PositionPageQueries();
		}

		public static XmlFileType ShowResource()
		{
			return new XmlFileType();
		}

		public static ReferenceFactory SplitAddin()
		{
			return new ReferenceFactory();
		}

		public static AddinEventArgs ConnectBookmark()
		{
			return new AddinEventArgs();
		}

		public static QueueInfo ShowPane()
		{
			return new QueueInfo();
		}
	}
}
