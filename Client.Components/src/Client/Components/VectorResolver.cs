/*
 * GetTypeHandle returns the RuntimeTypeHandle of OptimizationParametersModel;
 * Type.GetTypeFromHandle turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.Optimization.Models;

namespace Client.Components
{
    internal sealed class VectorResolver
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(OptimizationParametersModel).TypeHandle;
        }
    }
}
