/*
 * FreeDatabase lowercases with the current-culture ToLower, so results can vary by culture, and a
 * null input throws NullReferenceException.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandQueueFunctionType
    {  
        #region Private
        internal protected static readonly CommandQueueFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList)
        {
            return versionList.ToLower();
        }
    }
}
