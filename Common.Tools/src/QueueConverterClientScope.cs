/*
 * Allocates an OpCode array of the given length with every slot at OpCode's default; a negative
 * length throws OverflowException.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class QueueConverterClientScope
    {
        internal static System.Reflection.Emit.OpCode[] FreeComponent(int versionList)
        {
            return new System.Reflection.Emit.OpCode[versionList];
        }
    }
}
