namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BookmarkManagerFunctionType
    {  
        #region Private
        internal static readonly BookmarkManagerFunctionType? versionList;
        #endregion
    }
}
