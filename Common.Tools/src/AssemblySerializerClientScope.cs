/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class AssemblySerializerClientScope
    {
        protected internal static readonly AssemblySerializerClientScope versionList;
    }
}
