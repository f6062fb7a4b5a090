/*
 * FreeDatabase walks a parsed T-SQL fragment with a visitor through Accept, which dispatches to
 * the visitor's overloads for each node; the tree comes from MenuTreeFunctionType.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class RegistryInvokerFunctionType
    {  
        #region Private
        internal protected static readonly RegistryInvokerFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(Microsoft.SqlServer.TransactSql.ScriptDom.TSqlFragment versionList, Microsoft.SqlServer.TransactSql.ScriptDom.TSqlFragmentVisitor previousOutput)
        {
            versionList.Accept(previousOutput);
        }
    }
}
