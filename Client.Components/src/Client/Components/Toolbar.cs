/*
 * Reset sets a Guid to its default through ref, the all-zero Guid.Empty.
 */
using System;

namespace Client.Components
{
    internal sealed class Toolbar
    {
        internal static void Reset(ref Guid target)
        {
            target = default(Guid);
        }
    }
}
