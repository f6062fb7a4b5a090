/*
 * Sealed class holding one static readonly field of its own type, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class IconStackFunctionType
    {  
        #region Private
        internal protected static readonly IconStackFunctionType? versionList;
        #endregion
    }
}
