/*
 * Holds a single internal protected static readonly self-typed field, which remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActivitySerializerFunctionType
    {  
        #region Private
        internal protected static readonly ActivitySerializerFunctionType? versionList;
        #endregion
    }
}
