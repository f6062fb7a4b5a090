/*
 * FreeDatabase assigns SQL text to an IDbCommand, which must happen before
 * TextFileDictionaryFunctionType or PathTypeFunctionType executes that command.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseServiceFunctionType
    {  
        #region Private
        internal protected static readonly DatabaseServiceFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.Data.IDbCommand versionList, string previousOutput)
        {
            versionList.CommandText = previousOutput;
        }
    }
}
