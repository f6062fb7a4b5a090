namespace Client.DataLayer
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class PluginFactoryTreeNodeEditor
    {
        internal static void FreeDatabase(DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
