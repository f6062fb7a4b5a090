/*
 * FreeDatabase loads no assembly from the raw bytes; every call throws NotSupportedException, and
 * the readonly versionList field stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ImageInvokerFunctionType
    {  
        #region Private
        internal static readonly ImageInvokerFunctionType? versionList;
        #endregion

        internal static System.Reflection.Assembly FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
