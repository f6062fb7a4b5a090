namespace Client.UIX
{
    internal sealed class PackageSettingsClientScope
    {
        internal static int FreeDatabase(string versionList, string previousOutput, System.StringComparison logDisposed)
        {
            return versionList.IndexOf(previousOutput, logDisposed);
        }
    }
}
