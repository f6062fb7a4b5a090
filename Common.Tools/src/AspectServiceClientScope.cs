/*
 * Holds one writable static WPF Cursor, shared by all callers and null until some caller assigns
 * it.
 */
using System.Windows.Input;

namespace Common.Tools
{
    internal sealed class AspectServiceClientScope
    {
        internal static Cursor versionList;
    }
}
