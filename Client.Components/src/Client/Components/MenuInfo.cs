/*
 * FreeComponent returns the RuntimeTypeHandle of TradeSystemManagementModel;
 * Type.GetTypeFromHandle turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.ProgramManagement.Systems.Models;

namespace Client.Components
{
    internal sealed class MenuInfo
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(TradeSystemManagementModel).TypeHandle;
        }
    }
}
