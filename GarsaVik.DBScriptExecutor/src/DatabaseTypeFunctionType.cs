/*
 * A static, settable predicate over ScriptEntry values, null until something assigns it.
 */
using System;

namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DatabaseTypeFunctionType
    {  
        #region Private
        internal static Func<ScriptEntry, bool>? versionList;
        #endregion
    }
}
