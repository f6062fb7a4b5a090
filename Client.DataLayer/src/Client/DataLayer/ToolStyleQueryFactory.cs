/*
 * Static factory for the tool style builders: a parameterless query, one binding TypeName,
 * TypeNameProp and Data, and one binding only TypeName and Data. Each call returns a new instance.
 */
using Model.Client;
using GarsaVik.Client.DataLayer;
using Model;
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
	internal sealed class ToolStyleQueryFactory : QueryFactoryBase
	{
		public ToolStyleQueryFactory()
		{
		}

		public static GetAllToolStylesQuery ReduceAssistant()
		{
			return new GetAllToolStylesQuery();
		}

		public static InsertToolStyleQuery InsertDatabase()
		{
			return new InsertToolStyleQuery();
		}

		public static UpdateToolStyleQuery QuoteEditor()
		{
			return new UpdateToolStyleQuery();
		}
	}
}
