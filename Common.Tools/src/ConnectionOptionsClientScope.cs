/*
 * Holds one writable static Func<int, bool>; invoking it before it is assigned throws.
 */
using System;

namespace Common.Tools
{
    internal sealed class ConnectionOptionsClientScope
    {
        internal static System.Func<int, bool> versionList;
    }
}
