/*
 * Static IEventAggregator slot shared by all callers; it stays null until assigned.
 */
using System.Diagnostics.CodeAnalysis;

namespace Model
{
    internal sealed class EventAggregatorHolder
    {
        internal static IEventAggregator Instance;
    }
}
