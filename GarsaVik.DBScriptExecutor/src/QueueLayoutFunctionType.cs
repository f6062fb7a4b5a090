/*
 * FreeDatabase concatenates four strings in order, where a null part counts as empty, so ("v",
 * null, "_", "1") returns "v_1".
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class QueueLayoutFunctionType
    {  
        #region Private
        internal static readonly QueueLayoutFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, string previousOutput, string logDisposed, string @lock)
        {
            return string.Concat(versionList, previousOutput, logDisposed, @lock);
        }
    }
}
