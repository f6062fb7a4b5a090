/*
 * FreeDatabase reads InitialCatalog from a SqlClient connection string builder and returns an
 * empty string when that key is absent.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageSetFunctionType
    {  
        #region Private
        internal protected static readonly ImageSetFunctionType? versionList;
        #endregion

        internal static string FreeDatabase(Microsoft.Data.SqlClient.SqlConnectionStringBuilder versionList)
        {
            return versionList.InitialCatalog;
        }
    }
}
