/*
 * FreeDatabase takes a memory stream, a byte array and two ints but writes nothing; every call
 * throws NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PluginInvokerFunctionType
    {  
        #region Private
        internal protected static readonly PluginInvokerFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.IO.MemoryStream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
