/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Common.Tools
{
    internal sealed class AssistantTreeClientScope
    {
        protected internal static readonly AssistantTreeClientScope versionList;
    }
}
