/*
 * Allocates a Type array of the given length; a negative length throws OverflowException.
 */
using System;

namespace GarsaVik.DBScriptExecutor
{
    sealed class AssistantAttributeFunctionType
    {
        internal static Type[] FreeComponent(int versionList)
        {
            return new Type[versionList];
        }
    }
}
