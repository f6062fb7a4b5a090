/*
 * FreeDatabase builds and returns a new NotSupportedException without throwing it, so the caller
 * decides whether to throw that instance.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NetworkFunctionType
    {  
        #region Private
        internal static readonly NetworkFunctionType? versionList;
        #endregion

        internal static System.NotSupportedException FreeDatabase()
        {
            return new System.NotSupportedException();
        }
    }
}
