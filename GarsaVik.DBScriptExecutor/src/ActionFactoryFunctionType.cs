/*
 * FreeDatabase ignores both arguments and always throws NotSupportedException, so no char is ever
 * returned; versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ActionFactoryFunctionType
    {  
        #region Private
        internal protected static readonly ActionFactoryFunctionType? versionList;
        #endregion

        internal static char FreeDatabase(string versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
