/*
 * GetTypeHandle returns the RuntimeTypeHandle of ModelProgrammingExplorer, from which
 * Type.GetTypeFromHandle rebuilds the Type.
 */
using System;
using GarsaVik.Client.Components.Models.Programming;

namespace Client.Components
{
    internal sealed class ServerHelper
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(ModelProgrammingExplorer).TypeHandle;
        }
    }
}
