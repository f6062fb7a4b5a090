/*
 * FreeDatabase logs the given text at Error level on the supplied NLog logger, and a null logger
 * throws NullReferenceException.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageSerializerFunctionType
    {  
        #region Private
        internal protected static readonly PageSerializerFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(NLog.Logger versionList, string previousOutput)
        {
            versionList.Error(previousOutput);
        }
    }
}
