/*
 * FreeDatabase opens no stream from the assembly and name it receives; each call throws
 * NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class CommandEditorFunctionType
    {  
        #region Private
        internal protected static readonly CommandEditorFunctionType? versionList;
        #endregion

        internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
