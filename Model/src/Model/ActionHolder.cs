/*
 * Static Action slot shared across the process; it stays null until something assigns it.
 */
using System;

namespace Model
{
    internal sealed class ActionHolder
    {
        internal static Action Callback;
    }
}
