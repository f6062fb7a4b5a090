namespace Client.UIX
{
    internal sealed class ActionTreeClientScope
    {
        internal static System.IO.FileAttributes FreeDatabase(string versionList)
        {
            return System.IO.File.GetAttributes(versionList);
        }
    }
}
