/*
 * Sealed class holding a single internal protected static readonly self-typed field, always null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class AspectSettingsFunctionType
    {  
        #region Private
        internal protected static readonly AspectSettingsFunctionType? versionList;
        #endregion
    }
}
