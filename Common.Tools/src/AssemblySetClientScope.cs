/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class AssemblySetClientScope
    {
        internal static readonly AssemblySetClientScope versionList;
    }
}
