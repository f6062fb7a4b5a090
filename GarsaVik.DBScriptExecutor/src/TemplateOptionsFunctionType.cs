/*
 * FreeDatabase reads nothing from the ICryptoTransform it receives; every call throws
 * NotSupportedException, and the static versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class TemplateOptionsFunctionType
    {  
        #region Private
        internal protected static readonly TemplateOptionsFunctionType? versionList;
        #endregion

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
