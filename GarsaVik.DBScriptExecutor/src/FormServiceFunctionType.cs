/*
 * FreeDatabase never attaches the ResolveEventHandler to the AppDomain; each call throws
 * NotSupportedException, and the static versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormServiceFunctionType
    {  
        #region Private
        internal protected static readonly FormServiceFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.AppDomain versionList, System.ResolveEventHandler previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
