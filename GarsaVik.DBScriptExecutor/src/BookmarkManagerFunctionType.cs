/*
 * FreeDatabase never creates a DESCryptoServiceProvider: each call throws NotSupportedException,
 * and the static versionList field remains null throughout.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BookmarkManagerFunctionType
    {  
        #region Private
        internal static readonly BookmarkManagerFunctionType? versionList;
        #endregion

        internal static System.Security.Cryptography.DESCryptoServiceProvider FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
