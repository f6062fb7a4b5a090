/*
 * Sealed class whose one static readonly field, typed as itself, stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateStackFunctionType
    {  
        #region Private
        internal protected static readonly TemplateStackFunctionType? versionList;
        #endregion
    }
}
