using System.Runtime.CompilerServices;
using Model.Client;

namespace Client.Components
{
    internal sealed class DockingPaneInvoker
    {
        /// <summary>
        /// Clearing the awaiter drops its task reference; do not query it afterwards.
        /// </summary>
        internal static void Reset(ref TaskAwaiter<DirectoryFactoryFunctionType> target)
        {
            target = default(TaskAwaiter<DirectoryFactoryFunctionType>);
        }
    }
}
