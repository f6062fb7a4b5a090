/*
 * FreeDatabase loads no assembly from the given string; every call throws NotSupportedException,
 * and the static versionList remains null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogLayoutFunctionType
    {  
        #region Private
        internal static readonly DialogLayoutFunctionType? versionList;
        #endregion

        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
