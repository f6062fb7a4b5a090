/*
 * GetTypeHandle returns the RuntimeTypeHandle of ManagementParametersModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.ProgramManagement.Parameters.Models;

namespace Client.Components
{
    internal sealed class OutlineSet
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ManagementParametersModel).TypeHandle;
        }
    }
}
