namespace GarsaVik.DBScriptExecutor
{
    internal sealed class QueueLayoutFunctionType
    {  
        #region Private
        internal static readonly QueueLayoutFunctionType? versionList;
        #endregion
    }
}
