/*
 * A sealed class whose single internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StubFactoryFunctionType
    {  
        #region Private
        internal static readonly StubFactoryFunctionType? versionList;
        #endregion
    }
}
