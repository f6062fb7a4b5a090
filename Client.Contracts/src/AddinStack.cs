namespace Client.Contracts {
    internal sealed class AddinStack {
        internal static int FreeDatabase(string versionList)
        {
            return versionList.GetHashCode();
        }
    }
}
