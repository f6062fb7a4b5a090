/*
 * Cast converts an object to a QuoteDTO array with a direct cast; a mismatched type throws.
 */
using GarsaVik.Client.Components.Tools;

namespace Client.Components
{
    internal sealed class ProjectFactory
    {
        internal static QuoteDTO[] Cast(object value)
        {
            return (QuoteDTO[])value;
        }
    }
}
