/*
 * FreeDatabase registers nothing on the AppDomain it receives; every call throws
 * NotSupportedException whatever the handler, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseStreamFunctionType
    {  
        #region Private
        internal protected static readonly DatabaseStreamFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
