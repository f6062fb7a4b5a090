/*
 * FreeDatabase takes a stream, a byte array and two ints, but always throws NotSupportedException
 * without touching the stream; versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectTypeFunctionType
    {  
        #region Private
        internal protected static readonly AspectTypeFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.IO.Stream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
