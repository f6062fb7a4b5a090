/*
 * Holds a shared instance plus a helper that reads the Volume of a tick as a double; a null tick
 * throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class StubInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly StubInvokerClientScope versionList = new StubInvokerClientScope();

        internal static double FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo versionList)
        {
            return versionList.Volume;
        }
    }
}
