/*
 * FreeDatabase returns no assembly; every call throws NotSupportedException, and the readonly
 * versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ConditionListFunctionType
    {  
        #region Private
        internal static readonly ConditionListFunctionType? versionList;
        #endregion

        internal static System.Reflection.Assembly FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
