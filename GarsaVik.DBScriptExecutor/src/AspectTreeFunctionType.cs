/*
 * FreeDatabase discards its string and char arguments and always throws NotSupportedException;
 * versionList is never assigned and stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectTreeFunctionType
    {  
        #region Private
        internal static readonly AspectTreeFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
