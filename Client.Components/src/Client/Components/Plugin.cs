/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingLogsModel; Type.GetTypeFromHandle turns it
 * back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.TestingStrategies.Logs.Models;

namespace Client.Components
{
    internal sealed class Plugin
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingLogsModel).TypeHandle;
        }
    }
}
