using System;

namespace Client.DataLayer
{
    /// <summary>
    /// Every query extends the base SELECT, so the table name is written only once.
    /// </summary>
    internal sealed class ActionInfo
    {
        public PathStack FreeComponent()
        {
            return new PathStack("SELECT * FROM ScriptList");
        }

        /// <summary>
        /// Rows come back ordered by the Sort column.
        /// </summary>
        public PathStack FreeDatabase()
        {
            return new PathStack(String.Concat(FreeComponent().Sql, " ORDER BY Sort"));
        }

        public PathStack ClearSymbol(Guid versionList, Guid previousOutput, bool logDisposed)
        {
            return new PathStack(String.Concat(FreeComponent().Sql, " WHERE Id = @Id"), new { Id = versionList, RelatedId = previousOutput, Flag = logDisposed });
        }
    }
}
