/*
 * FreeDatabase accepts any object yet always throws NotSupportedException; the readonly
 * versionList field is never assigned and stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateTableFunctionType
    {  
        #region Private
        internal static readonly TemplateTableFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(object versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
