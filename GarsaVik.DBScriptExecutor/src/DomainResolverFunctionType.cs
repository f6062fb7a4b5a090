/*
 * FreeDatabase joins two strings with string.Concat, where a null part counts as empty, so (null,
 * "b") gives "b".
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainResolverFunctionType
    {  
        #region Private
        internal static readonly DomainResolverFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }
}
