/*
 * GetTypeHandle returns the RuntimeTypeHandle of the Resources class from the localization
 * namespace.
 */
using System;

namespace Client.Components
{
    internal sealed class PluginProvider
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(GarsaVik.Client.Components.ResourcesLocalization.Resources).TypeHandle;
        }
    }
}
