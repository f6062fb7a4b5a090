/*
 * FreeDatabase reads nothing from the stream it receives; every call throws NotSupportedException,
 * and the readonly versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PageFactoryFunctionType
    {  
        #region Private
        internal protected static readonly PageFactoryFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
