/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingReportsHistoryModel;
 * Type.GetTypeFromHandle can recover the Type from it.
 */
using System;
using GarsaVik.Client.Components.Components.TestingReports.Models;

namespace Client.Components
{
    internal sealed class FunctionDictionary
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingReportsHistoryModel).TypeHandle;
        }
    }
}
