namespace Client.UIX
{
    internal sealed class ComponentConverterClientScope
    {
        internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
