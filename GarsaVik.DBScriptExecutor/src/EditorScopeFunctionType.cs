/*
 * FreeDatabase returns no AppDomain; every call throws NotSupportedException, and the readonly
 * versionList field remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EditorScopeFunctionType
    {  
        #region Private
        internal static readonly EditorScopeFunctionType? versionList;
        #endregion

        internal static System.AppDomain FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
