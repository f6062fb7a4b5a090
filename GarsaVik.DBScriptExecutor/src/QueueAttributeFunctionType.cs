/*
 * A static, settable sequence of ScriptEntry values, null until something assigns it.
 */
using System.Collections.Generic;

namespace GarsaVik.DBScriptExecutor
{
    internal sealed class QueueAttributeFunctionType
    {  
        #region Private
        internal static IEnumerable<ScriptEntry>? versionList;
        #endregion
    }
}
