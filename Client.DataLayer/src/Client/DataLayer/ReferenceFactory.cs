/*
 * Builds a new SqlQuery from one stored query string on each FreeComponent call.
 */
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Client.DataLayer;
using Model;

namespace Client.DataLayer
{
    internal sealed class ReferenceFactory
    {
        public SqlQuery FreeComponent()
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(1352));
        }
    }
}
