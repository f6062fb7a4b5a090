/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class ActivityTableClientScope
    {
        internal static readonly ActivityTableClientScope versionList;
    }
}
