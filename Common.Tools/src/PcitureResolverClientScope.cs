/*
 * Holds one static Action slot, null until a delegate is assigned.
 */
namespace Common.Tools
{
    using System;

    internal sealed class PcitureResolverClientScope
    {
        // FIELDS //

        internal static Action versionList;
    }
}
