/*
 * Sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AssistantSiteFunctionType
    {  
        #region Private
        internal protected static readonly AssistantSiteFunctionType? versionList;
        #endregion
    }
}
