/*
 * FreeDatabase parses no number from the string, whatever NumberStyles are passed; every call
 * throws NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ServerSettingsFunctionType
    {  
        #region Private
        internal static readonly ServerSettingsFunctionType? versionList;
        #endregion

        internal static long FreeDatabase(string versionList, System.Globalization.NumberStyles previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
