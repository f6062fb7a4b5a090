/*
 * Casts an object to IDbDataParameter; a non-null object that does not implement it throws
 * InvalidCastException.
 */
using System.Data;

namespace GarsaVik.DBScriptExecutor
{
    sealed class AddinCollectionFunctionType
    {
        internal static IDbDataParameter FreeComponent(object versionList)
        {
            return (IDbDataParameter)versionList;
        }
    }
}
