/*
 * Holds a shared instance plus a helper that reads the Time of a tick as a DateTime; a null tick
 * throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class StoreEventArgsClientScope
    {
        // FIELDS //

        protected internal static readonly StoreEventArgsClientScope versionList = new StoreEventArgsClientScope();

        internal static System.DateTime FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo versionList)
        {
            return versionList.Time;
        }
    }
}
