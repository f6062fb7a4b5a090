/*
 * FreeDatabase never reads the stream it receives and always throws NotSupportedException;
 * versionList is never assigned and stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BuilderInvokerFunctionType
    {  
        #region Private
        internal protected static readonly BuilderInvokerFunctionType? versionList;
        #endregion

        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
