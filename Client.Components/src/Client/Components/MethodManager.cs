/*
 * GetTypeHandle returns the RuntimeTypeHandle of TestingExplorerModel; Type.GetTypeFromHandle
 * turns it back into a Type.
 */
using System;
using GarsaVik.Client.Components.Components.TestingStrategies.Explorer;

namespace Client.Components
{
    internal sealed class MethodManager
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            return typeof(TestingExplorerModel).TypeHandle;
        }
    }
}
