using GarsaVik.Client.DataLayer.DTO;

namespace Client.DataLayer
{
    internal sealed class UpdateAccountQuery
    {
        public UpdateAccountQuery()
        { }

        /// <summary>
        /// Same form as InsertAccountQuery, with text from FreeDatabase(2140).
        /// </summary>
        public SqlQuery FreeComponent(AccountDTO account)
        {
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(2140), (object) account);
        }
    }


}
