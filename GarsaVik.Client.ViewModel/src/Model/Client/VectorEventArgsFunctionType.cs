using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The closed parts of a position.
    /// </summary>
    internal static class VectorEventArgsFunctionType
    {
        internal static IList<ClientPosition> SortProcess(ClientPosition position)
        {
            return position.GetClosedParts();
        }
    }
}
