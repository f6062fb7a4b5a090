/*
 * Sealed class holding a single static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FileFunctionType
    {  
        #region Private
        internal protected static readonly FileFunctionType? versionList;
        #endregion
    }
}
