/*
 * FreeComponent returns how many entries a ParameterInfo array holds; a null array throws
 * NullReferenceException.
 */
using System;
using System.Reflection;

namespace Client.Components
{
    internal sealed class PackageToken
    {
        internal static int FreeComponent(ParameterInfo[] array)
        {
            return array.Length;
        }
    }
}
