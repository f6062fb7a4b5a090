/*
 * A static, settable MemoryStream field, null until something assigns it.
 */
using System.IO;

namespace GarsaVik.DBScriptExecutor
{
    internal sealed class FileProviderFunctionType
    {  
        #region Private
        internal static MemoryStream? versionList;
        #endregion
    }
}
