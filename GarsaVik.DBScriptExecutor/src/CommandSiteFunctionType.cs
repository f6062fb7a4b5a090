/*
 * FreeDatabase returns a new ScriptDom TSql110Parser, and the bool becomes its
 * initialQuotedIdentifiers flag, which decides whether double-quoted text parses as identifiers.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandSiteFunctionType
    {  
        #region Private
        internal static readonly CommandSiteFunctionType? versionList;
        #endregion

        internal static Microsoft.SqlServer.TransactSql.ScriptDom.TSql110Parser FreeDatabase(bool versionList)
        {
            return new Microsoft.SqlServer.TransactSql.ScriptDom.TSql110Parser(versionList);
        }
    }
}
