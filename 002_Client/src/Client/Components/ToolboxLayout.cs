using System.Runtime.CompilerServices;
using Model.Client;

namespace Client.Components
{
    internal sealed class ToolboxLayout
    {
        /// <summary>
        /// Clearing the awaiter drops its task reference; do not query it afterwards.
        /// </summary>
        internal static void Reset(ref TaskAwaiter<DirectoryLayoutFunctionType> target)
        {
            target = default(TaskAwaiter<DirectoryLayoutFunctionType>);
        }
    }
}
