/*
 * Builds a SqlQuery from the text at key 2243, with the id wrapped in
 * ToolbarConverterTreeNodeEditor<Guid>.
 */
using System;

namespace Client.DataLayer
{
    internal sealed class DeleteBarsQuery
    {
        public DeleteBarsQuery()
        { }

        public SqlQuery FreeComponent(Guid id)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2243), new ToolbarConverterTreeNodeEditor<Guid>(id));
        }
    }


}
