using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// The closed parts of a position.
    /// </summary>
    internal static class VectorEventArgsFunctionType
    {
        internal static IList<AspectContextFunctionType> SortProcess(AspectContextFunctionType position)
        {
            return position.SortProcess();
        }
    }
}
