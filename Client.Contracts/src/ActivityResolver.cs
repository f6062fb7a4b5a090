namespace Client.Contracts {
    internal sealed class ActivityResolver {
        internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed)
        {
            return string.Format(versionList, previousOutput, logDisposed);
        }
    }
}
