/*
 * GetTypeHandle returns the RuntimeTypeHandle of OptimizationChartModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.Optimization.OptimizationChart.Models;

namespace Client.Components
{
    internal sealed class FileTable
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(OptimizationChartModel).TypeHandle;
        }
    }
}
