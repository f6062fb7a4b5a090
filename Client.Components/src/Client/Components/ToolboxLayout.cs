/*
 * Reset assigns the default value to a TaskAwaiter<EmailSignal> through ref, clearing the awaiter
 * the caller held.
 */
using System.Runtime.CompilerServices;
using Model.Client;

namespace Client.Components
{
    internal sealed class ToolboxLayout
    {
        internal static void Reset(ref TaskAwaiter<EmailSignal> target)
        {
            target = default(TaskAwaiter<EmailSignal>);
        }
    }
}
