/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingReportsTradeModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.TestingReports.Models;

namespace Client.Components
{
    internal sealed class PartitionSet
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingReportsTradeModel).TypeHandle;
        }
    }
}
