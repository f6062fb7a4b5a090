/*
 * FreeComponent returns the RuntimeTypeHandle of System.Boolean, the type behind bool.
 */
using System;

namespace Client.Components
{
    internal sealed class DomainInfo
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(bool).TypeHandle;
        }
    }
}
