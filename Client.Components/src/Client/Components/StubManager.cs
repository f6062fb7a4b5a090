/*
 * FreeComponent allocates a Type array of the given length, every slot starting null.
 */
using System;

namespace Client.Components
{
    internal sealed class StubManager
    {
        internal static Type[] FreeComponent(int length)
        {
            return new Type[length];
        }
    }
}
