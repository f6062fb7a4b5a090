/*
 * Builds a SqlQuery from the text at key 2029, passing the whole AccountDTO as its parameter
 * object.
 */
using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
    internal sealed class InsertAccountQuery
    {
        public InsertAccountQuery()
        { }

        public SqlQuery FreeComponent(AccountDTO account)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2029), (object) account);
        }
    }
}
