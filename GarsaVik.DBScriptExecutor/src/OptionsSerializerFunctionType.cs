/*
 * Holds one internal protected static readonly field of its own type, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class OptionsSerializerFunctionType
    {  
        #region Private
        internal protected static readonly OptionsSerializerFunctionType? versionList;
        #endregion
    }
}
