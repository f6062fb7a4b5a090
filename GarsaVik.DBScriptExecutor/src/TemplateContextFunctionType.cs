/*
 * A sealed class with one internal static readonly self-typed field, null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateContextFunctionType
    {  
        #region Private
        internal static readonly TemplateContextFunctionType? versionList;
        #endregion
    }
}
