/*
 * FreeDatabase always throws NotSupportedException instead of returning an int, and the readonly
 * versionList field is never assigned, so it stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionFunctionType
    {  
        #region Private
        internal protected static readonly ActionFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
