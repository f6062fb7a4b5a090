/*
 * FreeDatabase takes a DESCryptoServiceProvider but creates no ICryptoTransform from it; each call
 * throws NotSupportedException, and the static versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class EmulatorServiceFunctionType
    {  
        #region Private
        internal protected static readonly EmulatorServiceFunctionType? versionList;
        #endregion

        internal static System.Security.Cryptography.ICryptoTransform FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
