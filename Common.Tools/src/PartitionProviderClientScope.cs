/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts.Client.Configuration;

    internal sealed class PartitionProviderClientScope
    {
        // FIELDS //

        internal static readonly PartitionProviderClientScope versionList = new PartitionProviderClientScope();
    }
}
