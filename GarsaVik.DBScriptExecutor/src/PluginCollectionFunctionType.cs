/*
 * FreeDatabase compares nothing between its two strings; every call throws NotSupportedException,
 * and the static versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginCollectionFunctionType
    {  
        #region Private
        internal protected static readonly PluginCollectionFunctionType? versionList;
        #endregion

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
