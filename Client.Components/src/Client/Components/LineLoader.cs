/*
 * GetTypeHandle returns the RuntimeTypeHandle of OptimizationExplorerModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.Optimization.Explorer;

namespace Client.Components
{
    internal sealed class LineLoader
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(OptimizationExplorerModel).TypeHandle;
        }
    }
}
