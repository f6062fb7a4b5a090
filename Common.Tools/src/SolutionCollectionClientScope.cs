/*
 * Holds one static System.Threading.Timer slot, explicitly initialised to null.
 */
namespace Common.Tools
{
    using System.Threading;

    using GarsaVik.Common.Contracts;

    internal sealed class SolutionCollectionClientScope
    {
        // FIELDS //

        internal static Timer versionList = null;
    }
}
