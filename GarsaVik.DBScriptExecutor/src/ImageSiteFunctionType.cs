/*
 * A sealed class with a single internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageSiteFunctionType
    {  
        #region Private
        internal static readonly ImageSiteFunctionType? versionList;
        #endregion
    }
}
