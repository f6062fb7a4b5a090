namespace Client.UIX
{
    internal sealed class ComponentServiceClientScope
    {
        internal static void FreeDatabase(string versionList, System.IO.FileAttributes previousOutput)
        {
            System.IO.File.SetAttributes(versionList, previousOutput);
        }
    }
}
