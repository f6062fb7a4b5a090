/*
 * Returns the runtime type handle of System.Object.
 */
using System;

namespace GarsaVik.DBScriptExecutor
{
    sealed class TreeNodeAttributeFunctionType
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(object).TypeHandle;
        }
    }
}
