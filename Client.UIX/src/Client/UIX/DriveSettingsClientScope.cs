namespace Client.UIX
{
    internal sealed class DriveSettingsClientScope
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return string.Equals(versionList, previousOutput);
        }
    }
}
