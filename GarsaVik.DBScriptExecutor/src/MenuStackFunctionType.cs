/*
 * FreeDatabase returns NLog's GetCurrentClassLogger result, whose name is taken from the class of
 * the calling method, found through the stack.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class MenuStackFunctionType
    {  
        #region Private
        internal static readonly MenuStackFunctionType? versionList;
        #endregion

        internal static NLog.Logger FreeDatabase()
        {
            return NLog.LogManager.GetCurrentClassLogger();
        }
    }
}
