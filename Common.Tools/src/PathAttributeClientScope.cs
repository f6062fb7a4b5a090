/*
 * Holds a shared instance plus a helper that reads the InstrumentID Guid of a tick; a null tick
 * throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class PathAttributeClientScope
    {
        // FIELDS //

        protected internal static readonly PathAttributeClientScope versionList = new PathAttributeClientScope();

        internal static System.Guid FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo versionList)
        {
            return versionList.InstrumentID;
        }
    }
}
