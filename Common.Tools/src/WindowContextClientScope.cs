/*
 * Returns the runtime type handle of System.Object; ActionDictionaryClientScope can turn such a
 * handle back into a Type.
 */
using System;
using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class WindowContextClientScope
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(object).TypeHandle;
        }
    }
}
