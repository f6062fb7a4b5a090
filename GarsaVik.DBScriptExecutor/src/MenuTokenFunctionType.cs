/*
 * Sealed class whose one internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MenuTokenFunctionType
    {  
        #region Private
        internal static readonly MenuTokenFunctionType? versionList;
        #endregion
    }
}
