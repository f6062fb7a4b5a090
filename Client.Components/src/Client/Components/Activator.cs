/*
 * Sealed class with a static read-only Instance; inside this namespace its name hides
 * System.Activator.
 */
using System;

namespace Client.Components
{
    internal sealed class Activator
    {
        internal static readonly Activator Instance;
    }
}
