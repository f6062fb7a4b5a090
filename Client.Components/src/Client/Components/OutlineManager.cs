/*
 * GetTypeHandle returns the RuntimeTypeHandle of HistoryOrdersView, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Views;

namespace Client.Components
{
    internal sealed class OutlineManager
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(HistoryOrdersView).TypeHandle;
        }
    }
}
