namespace Client.UIX
{
    internal sealed class TextFileClientScope
    {
        internal static byte[] FreeDatabase(long versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
