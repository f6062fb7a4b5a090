namespace Client.Contracts {
    internal sealed class ClientList {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
