/*
 * FreeDatabase sets nothing on the DESCryptoServiceProvider from the byte array; each call throws
 * NotSupportedException, and the static versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FunctionQueueFunctionType
    {  
        #region Private
        internal protected static readonly FunctionQueueFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
