/*
 * GetTypeHandle returns the RuntimeTypeHandle of OptimizationLogsModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.Optimization.Models;

namespace Client.Components
{
    internal sealed class MenuItemCollection
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(OptimizationLogsModel).TypeHandle;
        }
    }
}
