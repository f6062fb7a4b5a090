/*
 * Converts with an as cast to Exception, giving null instead of throwing when the object is not an
 * Exception.
 */
using System;
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class SymbolOptionsClientScope
    {
        internal static System.Exception FreeComponent(object versionList)
        {
            return (versionList as Exception);
        }
    }
}
