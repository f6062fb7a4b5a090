namespace Client.Contracts {
    internal sealed class ConfigLoader {
        internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
