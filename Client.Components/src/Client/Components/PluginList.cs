/*
 * FreeComponent converts an object to TestingReportsVm with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.Components.Components.TestingReports.ViewModels;

namespace Client.Components
{
    internal sealed class PluginList
    {
        internal static TestingReportsVm FreeComponent(object value)
        {
            return value as TestingReportsVm;
        }
    }
}
