/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class BitmapDictionaryClientScope
    {
        internal static readonly BitmapDictionaryClientScope versionList;
    }
}
