/*
 * FreeDatabase formats a string with one argument, so "Version {0}" with 3 gives "Version 3",
 * while "{1}" throws FormatException.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseContextFunctionType
    {  
        #region Private
        internal static readonly DatabaseContextFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, object previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
