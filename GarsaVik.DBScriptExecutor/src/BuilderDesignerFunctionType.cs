/*
 * FreeDatabase ignores its long argument and always throws NotSupportedException, so no byte array
 * is produced; versionList stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class BuilderDesignerFunctionType
    {  
        #region Private
        internal static readonly BuilderDesignerFunctionType? versionList;
        #endregion

        internal static byte[] FreeDatabase(long versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
