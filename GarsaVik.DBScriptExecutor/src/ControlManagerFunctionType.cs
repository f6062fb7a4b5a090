/*
 * FreeDatabase takes a string and two ints yet always throws NotSupportedException, so nothing is
 * returned; versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ControlManagerFunctionType
    {  
        #region Private
        internal protected static readonly ControlManagerFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new System.NotSupportedException();
        }
    }
}
