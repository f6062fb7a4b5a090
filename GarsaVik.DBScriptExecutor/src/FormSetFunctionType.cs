/*
 * FreeDatabase accepts any object but always throws NotSupportedException; the readonly
 * versionList field is never assigned.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FormSetFunctionType
    {  
        #region Private
        internal static readonly FormSetFunctionType? versionList;
        #endregion

        internal static void FreeDatabase(object versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
