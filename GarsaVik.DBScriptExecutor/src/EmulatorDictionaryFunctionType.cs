/*
 * FreeDatabase hands back no object; every call throws NotSupportedException, and the static
 * versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EmulatorDictionaryFunctionType
    {  
        #region Private
        internal static readonly EmulatorDictionaryFunctionType? versionList;
        #endregion

        internal static object FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
