/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class BitmapEditorClientScope
    {
        protected internal static readonly BitmapEditorClientScope versionList;
    }
}
