/*
 * Sealed class whose single internal static readonly self-typed field is null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ProjectStackFunctionType
    {  
        #region Private
        internal static readonly ProjectStackFunctionType? versionList;
        #endregion
    }
}
