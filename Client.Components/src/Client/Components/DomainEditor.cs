/*
 * FreeComponent returns the RuntimeTypeHandle of the BuilderTable type.
 */
using System;

namespace Client.Components
{
    internal sealed class DomainEditor
    {
        internal static RuntimeTypeHandle FreeComponent()
        {
            return typeof(BuilderTable).TypeHandle;
        }
    }
}
