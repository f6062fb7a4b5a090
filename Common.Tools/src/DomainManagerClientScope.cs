/*
 * Holds one writable static BarKey, shared by every caller in the assembly.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class DomainManagerClientScope
    {
        internal static BarKey versionList;
    }
}
