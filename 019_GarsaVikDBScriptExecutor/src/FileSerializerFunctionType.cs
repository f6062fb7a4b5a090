namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FileSerializerFunctionType
    {  
        #region Private
        internal protected static readonly FileSerializerFunctionType? versionList;
        #endregion
    }
}
