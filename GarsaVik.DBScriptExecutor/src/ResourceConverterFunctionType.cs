/*
 * Sealed class with one internal protected static readonly self-typed field, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ResourceConverterFunctionType
    {  
        #region Private
        internal protected static readonly ResourceConverterFunctionType? versionList;
        #endregion
    }
}
