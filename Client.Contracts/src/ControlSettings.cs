namespace Client.Contracts {
    internal sealed class ControlSettings {
        internal static string FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
