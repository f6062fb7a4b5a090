namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageInvokerFunctionType
    {  
        #region Private
        internal static readonly ImageInvokerFunctionType? versionList;
        #endregion
    }
}
