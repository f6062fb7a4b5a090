/*
 * Returns the runtime type handle of TestingTradeModel, taking no input and keeping no state.
 */
using System;
using GarsaVik.Client.Components.Components.TestingStrategies.Trade.Models;

namespace Client.Components
{
    internal sealed class SymbolHelper
    {
        /// <summary>
        /// Repeated calls within one process return equal handles.
        /// </summary>
        internal static RuntimeTypeHandle FreeComponent()
        {
            // Process-specific handle; Type.GetTypeFromHandle recovers the Type.
            return typeof(TestingTradeModel).TypeHandle;
        }
    }
}
