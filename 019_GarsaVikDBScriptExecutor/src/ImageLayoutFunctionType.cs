namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageLayoutFunctionType
    {  
        #region Private
        internal protected static readonly ImageLayoutFunctionType? versionList;
        #endregion
    }
}
