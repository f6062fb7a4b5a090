/*
 * Builds queries on the ScriptList table, all reusing FreeComponent's select-all text.
 * FreeDatabase appends an ordering by Sort, and ClearSymbol appends a filter on the Id parameter,
 * set from versionList.
 */
using System;

namespace Client.DataLayer
{
    internal sealed class ActionInfo
    {
        public SqlQuery FreeComponent()
        {
            return new SqlQuery("SELECT * FROM ScriptList");
        }

        public SqlQuery FreeDatabase()
        {
            return new SqlQuery(String.Concat(FreeComponent().Sql, " ORDER BY Sort"));
        }

        public SqlQuery ClearSymbol(Guid versionList, Guid previousOutput, bool logDisposed)
        {
            return new SqlQuery(String.Concat(FreeComponent().Sql, " WHERE Id = @Id"), new { Id = versionList, RelatedId = previousOutput, Flag = logDisposed });
        }
    }
}
