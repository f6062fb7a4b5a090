namespace Client.UIX
{
    internal sealed class DriveInfoClientScope
    {
        internal static void FreeDatabase(string versionList, string previousOutput)
        {
            System.IO.File.Copy(versionList, previousOutput);
        }
    }
}
