/*
 * FreeDatabase takes a crypto transform, two byte arrays and three ints, yet copies nothing; every
 * call throws NotSupportedException, and the static versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StoreStreamFunctionType
    {  
        #region Private
        internal protected static readonly StoreStreamFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock, byte[] childLog, int rootCaption)
        {
            throw new System.NotSupportedException();
        }
    }
}
