/*
 * FreeDatabase returns no string array for the given assembly; every call throws
 * NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreSetFunctionType
    {  
        #region Private
        internal protected static readonly StoreSetFunctionType? versionList;
        #endregion

        internal static string[] FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
