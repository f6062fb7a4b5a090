namespace Client.UIX
{
    internal sealed class ImageListClientScope
    {
        internal static long FreeDatabase(System.IO.FileInfo versionList)
        {
            return versionList.Length;
        }
    }
}
