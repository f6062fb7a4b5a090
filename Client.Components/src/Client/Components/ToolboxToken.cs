/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelManagementMarketWatch;
 * Type.GetTypeFromHandle turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.ProgramManagement.MarketWatch;

namespace Client.Components
{
    internal sealed class ToolboxToken
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelManagementMarketWatch).TypeHandle;
        }
    }
}
