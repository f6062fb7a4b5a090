/*
 * Holds a shared instance plus a helper that reads the TickType of a tick as a PriceType value; a
 * null tick throws NullReferenceException before any value is read.
 */
namespace Common.Tools
{
    internal sealed class TemplateServiceClientScope
    {
        // FIELDS //

        protected internal static readonly TemplateServiceClientScope versionList = new TemplateServiceClientScope();

        internal static GarsaVik.Common.Infrastructure.Interfaces.Tick.PriceType FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo versionList)
        {
            return versionList.TickType;
        }
    }
}
