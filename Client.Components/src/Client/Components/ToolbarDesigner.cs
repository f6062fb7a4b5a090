/*
 * GetTypeHandle returns the RuntimeTypeHandle of the ComponentInfo type.
 */
using System;

namespace Client.Components
{
    internal sealed class ToolbarDesigner
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ComponentInfo).TypeHandle;
        }
    }
}
