namespace Client.Contracts {
    internal sealed class CommandList {
        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock, byte[] childLog, int output)
        {
            throw new System.NotSupportedException();
        }
    }
}
