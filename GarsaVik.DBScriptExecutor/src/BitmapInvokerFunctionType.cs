/*
 * One static readonly self-typed field in a sealed class, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BitmapInvokerFunctionType
    {  
        #region Private
        internal protected static readonly BitmapInvokerFunctionType? versionList;
        #endregion
    }
}
