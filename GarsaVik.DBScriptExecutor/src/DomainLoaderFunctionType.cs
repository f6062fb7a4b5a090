/*
 * FreeDatabase writes a string to a StreamWriter without adding a newline, and the text may stay
 * buffered until RegistryTreeFunctionType flushes that writer.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DomainLoaderFunctionType
    {  
        #region Private
        internal protected static readonly DomainLoaderFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.IO.StreamWriter versionList, string previousOutput)
        {
            versionList.Write(previousOutput);
        }
    }
}
