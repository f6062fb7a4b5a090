namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormEventArgsFunctionType
    {  
        #region Private
        internal protected static readonly FormEventArgsFunctionType? versionList;
        #endregion
    }
}
