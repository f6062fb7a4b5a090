/*
 * Reset assigns the default value to a TaskAwaiter<SmsSignal> through ref, clearing the awaiter
 * the caller held.
 */
using System.Runtime.CompilerServices;
using Model.Client;

namespace Client.Components
{
    internal sealed class DockingPaneInvoker
    {
        internal static void Reset(ref TaskAwaiter<SmsSignal> target)
        {
            target = default(TaskAwaiter<SmsSignal>);
        }
    }
}
