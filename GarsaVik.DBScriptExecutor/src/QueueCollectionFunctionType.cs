/*
 * Sealed class holding one internal static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class QueueCollectionFunctionType
    {  
        #region Private
        internal static readonly QueueCollectionFunctionType? versionList;
        #endregion
    }
}
