/*
 * FreeDatabase parses T-SQL from a TextReader with the given TSql110Parser and returns the
 * fragment tree; the ref list is replaced by the parser's error list, so callers should check its
 * Count before walking the tree with RegistryInvokerFunctionType.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MenuTreeFunctionType
    {  
        #region Private
        internal protected static readonly MenuTreeFunctionType? versionList;
        #endregion

        internal static Microsoft.SqlServer.TransactSql.ScriptDom.TSqlFragment FreeDatabase(Microsoft.SqlServer.TransactSql.ScriptDom.TSql110Parser versionList, System.IO.TextReader previousOutput, ref System.Collections.Generic.IList<Microsoft.SqlServer.TransactSql.ScriptDom.ParseError> logDisposed)
        {
            return versionList.Parse(previousOutput, out logDisposed);
        }
    }
}
