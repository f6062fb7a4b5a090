/*
 * FreeDatabase assigns no bytes to the DESCryptoServiceProvider, whatever array is passed; every
 * call throws NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreAttributeFunctionType
    {  
        #region Private
        internal protected static readonly StoreAttributeFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
