/*
 * FreeComponent returns the RuntimeTypeHandle of MulticastDelegate, the base class of every
 * delegate type.
 */
using System;

namespace Client.Components
{
    internal sealed class NetworkStack
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(MulticastDelegate).TypeHandle;
        }
    }
}
