/*
 * A sealed class with one static readonly self-typed field, left null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class QueueManagerFunctionType
    {  
        #region Private
        internal protected static readonly QueueManagerFunctionType? versionList;
        #endregion
    }
}
