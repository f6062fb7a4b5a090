namespace Client.Contracts {
    internal sealed class AssemblyTree {
        internal static bool FreeDatabase(System.Windows.Media.Color versionList, System.Windows.Media.Color previousOutput)
        {
            return versionList != previousOutput;
        }
    }
}
