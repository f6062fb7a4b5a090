/*
 * FreeDatabase fills a composite format string from an argument array, so "{0}-{1}" with ["a", 2]
 * yields "a-2".
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandDictionaryFunctionType
    {  
        #region Private
        internal static readonly CommandDictionaryFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, object[] previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
