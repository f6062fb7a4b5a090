/*
 * One static readonly field typed as this sealed class, left at null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectLayoutFunctionType
    {  
        #region Private
        internal protected static readonly AspectLayoutFunctionType? versionList;
        #endregion
    }
}
