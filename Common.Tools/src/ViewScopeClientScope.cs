/*
 * Returns the length of an object array as a UIntPtr; a null array throws NullReferenceException.
 */
using System;
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class ViewScopeClientScope
    {
        internal static UIntPtr FreeComponent(object[] versionList)
        {
            return (UIntPtr)versionList.Length;
        }
    }
}
