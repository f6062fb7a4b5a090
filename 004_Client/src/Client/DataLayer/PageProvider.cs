using System;

namespace Client.DataLayer
{
    internal sealed class PageProvider
    {
        public PageProvider()
        { }

        /// <summary>
        /// The id is wrapped as the single parameter.
        /// </summary>
        public SqlQuery FreeComponent(Guid id)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2243), new ToolbarConverterTreeNodeEditor<Guid>(id));
        }
    }


}
