/*
 * Static methods hand out new chart-tool query objects. DeleteChartToolQueries offers two delete
 * forms that differ only in their text key and in how the Guid is wrapped.
 */
using System;

namespace Client.DataLayer
{
    internal sealed class ChartToolQueryFactory
    {
        public ChartToolQueryFactory()
        { }

        public static GetChartToolsQuery FreeComponent()
        {
            return new GetChartToolsQuery();
        }

        public static InsertChartToolQuery FreeDatabase()
        {
            return new InsertChartToolQuery();
        }

        public static UpdateChartToolQuery ClearSymbol()
        {
            return new UpdateChartToolQuery();
        }

        public static DeleteChartToolQueries SortProcess()
        {
            return new DeleteChartToolQueries();
        }
    }

    internal sealed class DeleteChartToolQueries
    {
        public DeleteChartToolQueries()
        { }

        /// <summary>
        /// Text at key 2512, with the id wrapped in ChartIdParameters; the FreeDatabase method
        /// below wraps it in IdParameters instead.
        /// </summary>
        public SqlQuery FreeComponent(Guid id)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2512), new ChartIdParameters<Guid>(id));
        }

        /// <summary>
        /// Text at key 2615, with the id wrapped in IdParameters.
        /// </summary>
        public SqlQuery FreeDatabase(Guid id)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2615), new IdParameters<Guid>(id));
        }
    }
}
