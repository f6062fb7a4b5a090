/*
 * FreeComponent returns the RuntimeTypeHandle of ManagementIndicatorsModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.ProgramManagement.Indicators;

namespace Client.Components
{
    internal sealed class DomainToken
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(ManagementIndicatorsModel).TypeHandle;
        }
    }
}
