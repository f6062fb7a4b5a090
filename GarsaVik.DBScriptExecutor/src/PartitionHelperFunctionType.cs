/*
 * FreeDatabase splits text on any of several separator strings, so with RemoveEmptyEntries,
 * "a\r\n\r\nb" split on "\r\n" gives ["a", "b"].
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PartitionHelperFunctionType
    {  
        #region Private
        internal protected static readonly PartitionHelperFunctionType? versionList;
        #endregion

        internal static string[] FreeDatabase(string versionList, string[] previousOutput, System.StringSplitOptions logDisposed)
        {
            return versionList.Split(previousOutput, logDisposed);
        }
    }
}
