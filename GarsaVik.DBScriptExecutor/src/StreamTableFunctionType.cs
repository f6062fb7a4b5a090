/*
 * FreeDatabase sets a stream's Position, for example to 0 before rereading a MemoryStream, and a
 * negative value throws ArgumentOutOfRangeException.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class StreamTableFunctionType
    {  
        #region Private
        internal protected static readonly StreamTableFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(System.IO.Stream versionList, long previousOutput)
        {
            versionList.Position = previousOutput;
        }
    }
}
