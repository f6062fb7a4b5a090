namespace Client.Contracts {
    internal sealed class AssistantLoader {
        internal static bool FreeDatabase(string versionList)
        {
            return string.IsNullOrWhiteSpace(versionList);
        }
    }
}
