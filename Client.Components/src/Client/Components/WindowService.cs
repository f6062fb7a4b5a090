/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingHistoryModel; Type.GetTypeFromHandle turns
 * it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.TestingStrategies.History.Models;

namespace Client.Components
{
    internal sealed class WindowService
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingHistoryModel).TypeHandle;
        }
    }
}
