/*
 * FreeDatabase reads nothing from the ResolveEventArgs it receives; every call throws
 * NotSupportedException, and versionList remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormInfoFunctionType
    {  
        #region Private
        internal protected static readonly FormInfoFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(System.ResolveEventArgs versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
