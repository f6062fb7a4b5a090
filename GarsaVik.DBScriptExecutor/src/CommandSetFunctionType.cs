/*
 * A sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandSetFunctionType
    {  
        #region Private
        internal protected static readonly CommandSetFunctionType? versionList;
        #endregion
    }
}
