using System;

namespace Client.Components
{
    internal sealed class SymbolService
    {
        internal static RuntimeTypeHandle GetTypeHandle()
        {
            // Type.GetTypeFromHandle turns this handle back into typeof(string).
            return typeof(string).TypeHandle;
        }
    }
}
