/*
 * FreeDatabase takes a string and a char yet returns no int; every call throws
 * NotSupportedException, and versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FileSerializerFunctionType
    {  
        #region Private
        internal protected static readonly FileSerializerFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
