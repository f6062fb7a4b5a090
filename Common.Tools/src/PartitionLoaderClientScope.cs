namespace Common.Tools
{
    internal sealed class PartitionLoaderClientScope
    {
        internal static int FreeComponent(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
