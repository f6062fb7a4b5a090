/*
 * Holds one static EventHandler slot, null until handlers are assigned; MemoryFactoryClientScope
 * invokes handlers of this type.
 */
namespace Common.Tools
{
    using System;
    using System.Net.WebSockets;
    using System.Windows.Controls;

    internal sealed class WindowLayoutClientScope
    {
        // FIELDS //
        internal static EventHandler<EventArgs> versionList = null;
    }
}
