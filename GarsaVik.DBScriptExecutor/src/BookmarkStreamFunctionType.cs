/*
 * Returns a byte array's LongLength as nuint; a null array throws NullReferenceException.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace GarsaVik.DBScriptExecutor
{
    sealed class BookmarkStreamFunctionType
    {
        internal static nuint FreeComponent(byte[] versionList)
        {
            return (nuint)versionList.LongLength;
        }
    }
}
