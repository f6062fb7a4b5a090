/*
 * FreeDatabase sets the Database key on an Npgsql connection string builder, so any connection
 * built from it targets that database name.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ComponentEventArgsFunctionType
    {  
        #region Private
        internal protected static readonly ComponentEventArgsFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Npgsql.NpgsqlConnectionStringBuilder versionList, string previousOutput)
        {
            versionList.Database = previousOutput;
        }
    }
}
