/*
 * FreeComponent returns how many entries a FieldInfo array holds; a null array throws
 * NullReferenceException.
 */
using System;
using System.Reflection;

namespace Client.Components
{
    internal sealed class DomainEventArgs
    {
        internal static int FreeComponent(FieldInfo[] array)
        {
            return array.Length;
        }
    }
}
