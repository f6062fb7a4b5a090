namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageSetFunctionType
    {  
        #region Private
        internal protected static readonly ImageSetFunctionType? versionList;
        #endregion
    }
}
