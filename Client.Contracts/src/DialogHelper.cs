namespace Client.Contracts {
    internal sealed class DialogHelper {
        internal static char FreeDatabase(string versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
