namespace GarsaVik.DBScriptExecutor
{
    internal sealed class PartitionHelperFunctionType
    {  
        #region Private
        internal protected static readonly PartitionHelperFunctionType? versionList;
        #endregion
    }
}
