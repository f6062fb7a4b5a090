/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class EmulatorEditorClientScope
    {
        protected internal static readonly EmulatorEditorClientScope versionList;
    }
}
