/*
 * Sealed class whose one static readonly self-typed field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class SolutionQueueFunctionType
    {  
        #region Private
        internal protected static readonly SolutionQueueFunctionType? versionList;
        #endregion
    }
}
