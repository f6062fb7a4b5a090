/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingReportsLogsModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.TestingReports.Models;

namespace Client.Components
{
    internal sealed class StubType
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingReportsLogsModel).TypeHandle;
        }
    }
}
