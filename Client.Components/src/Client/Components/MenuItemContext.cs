/*
 * GetTypeHandle returns the RuntimeTypeHandle of the AssistantResolver type in this namespace.
 */
using System;

namespace Client.Components
{
    internal sealed class MenuItemContext
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(AssistantResolver).TypeHandle;
        }
    }
}
