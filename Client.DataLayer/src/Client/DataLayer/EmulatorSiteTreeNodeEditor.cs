namespace Client.DataLayer
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class EmulatorSiteTreeNodeEditor
    {
        internal static int FreeDatabase(ICryptoTransform versionList)
        {
            throw new NotSupportedException();
        }
    }
}
