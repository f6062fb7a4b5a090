/*
 * Holds one static Exception slot, explicitly initialised to null until an exception is stored.
 */
namespace Common.Tools
{
    using System.ComponentModel.Design;
    using System.Net.WebSockets;
    using System;

    internal sealed class VectorQueueClientScope
    {
        // FIELDS //
        internal static System.Exception versionList = null;
    }
}
