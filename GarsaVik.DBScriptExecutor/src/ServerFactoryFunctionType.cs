/*
 * FreeDatabase runs no transform over the given byte array; every call throws
 * NotSupportedException, and the static versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ServerFactoryFunctionType
    {  
        #region Private
        internal protected static readonly ServerFactoryFunctionType? versionList;
        #endregion

        internal static byte[] FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
