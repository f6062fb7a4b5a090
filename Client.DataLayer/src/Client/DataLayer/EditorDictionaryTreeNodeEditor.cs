namespace Client.DataLayer
{
    using System;
    using System.Security.Cryptography;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class EditorDictionaryTreeNodeEditor
    {
        internal static byte[] FreeDatabase(ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new NotSupportedException();
        }
    }
}
