/*
 * Holds one static predicate over BarKey, null until assigned.
 */
namespace Common.Tools
{
    using System;

    internal sealed class SymbolInvokerClientScope
    {
        // FIELDS //

        internal static Func<BarKey, bool> versionList;
    }
}
