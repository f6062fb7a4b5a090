/*
 * Sealed class holding one static readonly field typed as itself, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActivatorAttributeFunctionType
    {  
        #region Private
        internal static readonly ActivatorAttributeFunctionType? versionList;
        #endregion
    }
}
