/*
 * FreeDatabase joins two path parts with Path.Combine; if the second part is rooted, such as "/x",
 * the first part is discarded.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionResolverFunctionType
    {  
        #region Private
        internal static readonly ActionResolverFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return System.IO.Path.Combine(versionList, previousOutput);
        }
    }
}
