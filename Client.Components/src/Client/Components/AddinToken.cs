/*
 * Shares one writable static Func<bool>, Condition, which the AddinName property also returns.
 */
using System;

namespace Client.Components
{
    internal sealed class AddinToken
    {
        internal static Func<bool> Condition;

        internal static Func<bool> AddinName { get { return Condition; } }
    }
}
