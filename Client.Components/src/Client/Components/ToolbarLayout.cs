/*
 * Returns the runtime type handle of TestingChartsModel, taking no input and keeping no state.
 */
using System;
using GarsaVik.Client.Components.Components.TestingStrategies.Charts;

namespace Client.Components
{
    internal sealed class ToolbarLayout
    {
        /// <summary>
        /// Repeated calls within one process return equal handles.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            // Process-specific handle; Type.GetTypeFromHandle recovers the Type.
            return typeof(TestingChartsModel).TypeHandle;
        }
    }
}
