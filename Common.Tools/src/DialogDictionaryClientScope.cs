/*
 * Holds one writable static Type array that stays null until some caller assigns it.
 */
using System;

namespace Common.Tools
{
    internal sealed class DialogDictionaryClientScope
    {
        internal static System.Type[] versionList;
    }
}
