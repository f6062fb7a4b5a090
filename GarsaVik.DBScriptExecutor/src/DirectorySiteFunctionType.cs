/*
 * Sealed class whose one static readonly self-typed field is left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DirectorySiteFunctionType
    {  
        #region Private
        internal protected static readonly DirectorySiteFunctionType? versionList;
        #endregion
    }
}
