/*
 * GetTypeHandle returns the RuntimeTypeHandle of BaseOrdersView, from which Type.GetTypeFromHandle
 * rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Views;

namespace Client.Components
{
    internal sealed class StreamLoader
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(BaseOrdersView).TypeHandle;
        }
    }
}
