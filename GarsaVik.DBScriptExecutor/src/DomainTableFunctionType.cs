/*
 * FreeDatabase reads nothing from the crypto transform it receives; each call throws
 * NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainTableFunctionType
    {  
        #region Private
        internal protected static readonly DomainTableFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
