/*
 * A sealed class with a single static readonly field typed as itself, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogTreeFunctionType
    {  
        #region Private
        internal static readonly DialogTreeFunctionType? versionList;
        #endregion
    }
}
