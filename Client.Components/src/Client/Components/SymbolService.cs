/*
 * FreeComponent returns the RuntimeTypeHandle of System.String, the type behind string.
 */
using System;

namespace Client.Components
{
    internal sealed class SymbolService
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(string).TypeHandle;
        }
    }
}
