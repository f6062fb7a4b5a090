/*
 * GetTypeHandle returns the RuntimeTypeHandle of OptimizationModel; Type.GetTypeFromHandle turns
 * it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.Optimization.Models;

namespace Client.Components
{
    internal sealed class GroupResolver
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(OptimizationModel).TypeHandle;
        }
    }
}
