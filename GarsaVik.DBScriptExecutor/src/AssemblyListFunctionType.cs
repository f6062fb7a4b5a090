/*
 * A sealed class with one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AssemblyListFunctionType
    {  
        #region Private
        internal protected static readonly AssemblyListFunctionType? versionList;
        #endregion
    }
}
