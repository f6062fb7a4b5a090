/*
 * FreeDatabase never wraps the stream in a DeflateStream, whatever compression mode is passed;
 * each call throws NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogInfoFunctionType
    {  
        #region Private
        internal static readonly DialogInfoFunctionType? versionList;
        #endregion

        internal static System.IO.Compression.DeflateStream FreeDatabase(System.IO.Stream versionList, System.IO.Compression.CompressionMode previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
