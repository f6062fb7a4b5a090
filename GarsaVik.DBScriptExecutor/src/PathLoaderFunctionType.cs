/*
 * Returns the runtime type handle of MulticastDelegate, the base of every delegate type.
 */
using System;

namespace GarsaVik.DBScriptExecutor
{
    sealed class PathLoaderFunctionType
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(MulticastDelegate).TypeHandle;
        }
    }
}
