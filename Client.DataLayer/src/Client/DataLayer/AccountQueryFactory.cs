/*
 * Static factory methods each return a new account query object, and each query object turns its
 * input into a SqlQuery whose text comes from PackageEditorTreeNodeEditor.FreeDatabase with a
 * fixed numeric key. The query objects hold no state, so a caller can create one for each use.
 * GetAllAccountsDTO sits in a second namespace in this file and refers to its types with global::
 * qualifiers.
 */
using System;
using GarsaVik.Client.DataLayer.Infrastructure.Dapper.QueryObjects.Account;

namespace Client.DataLayer
{
    internal sealed class AccountQueryFactory
    {
        public AccountQueryFactory()
        { }

        public static InsertAccountQuery FreeComponent()
        {
            return new InsertAccountQuery();
        }

        public static UpdateAccountQuery FreeDatabase()
        {
            return new UpdateAccountQuery();
        }

        public static DeleteAccountQuery ClearSymbol()
        {
            return new DeleteAccountQuery();
        }

        public static GetAllAccountsDTO SortProcess()
        {
            return new GetAllAccountsDTO();
        }
    }

    internal sealed class DeleteAccountQuery
    {
        public DeleteAccountQuery()
        { }

        public SqlQuery FreeComponent(Guid id)
        {
            // The id is wrapped in ToolbarConverterTreeNodeEditor<Guid> and passed as the query's
            // parameter object.
            return new SqlQuery(PackageEditorTreeNodeEditor.FreeDatabase(1913), new ToolbarConverterTreeNodeEditor<Guid>(id));
        }
    }
}

namespace GarsaVik.Client.DataLayer.Infrastructure.Dapper.QueryObjects.Account
{
    /// <summary>
    /// Получить все аккаунты.
    /// </summary>
    internal sealed class GetAllAccountsDTO
    {
        public GetAllAccountsDTO()
        { }

        /// <summary>
        /// Takes no parameters, so the SqlQuery carries only the text from key 1984.
        /// </summary>
        public global::Client.DataLayer.SqlQuery GetAll()
        {
            return
              new global::Client.DataLayer.SqlQuery(
                global::Client.DataLayer.PackageEditorTreeNodeEditor.FreeDatabase(1984));
        }
    }
}
