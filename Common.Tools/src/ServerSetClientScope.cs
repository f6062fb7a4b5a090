/*
 * Allocates a Guid array of the requested length; a negative length throws OverflowException.
 */
using System.Windows.Forms;
using System;

namespace Common.Tools
{
    internal sealed class ServerSetClientScope
    {
        internal static System.Guid[] FreeComponent(int versionList)
        {
            return new System.Guid[versionList];
        }
    }
}
