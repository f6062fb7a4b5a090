/*
 * Builds a SqlQuery from the text at key 2324, passing the id and both range bounds together in
 * one InstrumentRangeParameters object.
 */
using System;

namespace Client.DataLayer
{
    internal sealed class DeleteBarsInRangeQuery
    {
        public DeleteBarsInRangeQuery()
        { }

        public SqlQuery FreeComponent(Guid id, DateTime from, DateTime to)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2324), new InstrumentRangeParameters<Guid, DateTime, DateTime>(id, from, to));
        }
    }
}
