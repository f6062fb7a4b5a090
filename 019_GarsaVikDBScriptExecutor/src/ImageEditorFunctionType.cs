namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageEditorFunctionType
    {  
        #region Private
        internal protected static readonly ImageEditorFunctionType? versionList;
        #endregion
    }
}
