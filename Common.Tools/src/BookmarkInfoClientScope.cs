/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class BookmarkInfoClientScope
    {
        protected internal static readonly BookmarkInfoClientScope versionList;
    }
}
