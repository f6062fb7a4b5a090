namespace Common.Tools
{
    internal sealed class ActivityProviderClientScope
    {
        internal static byte[] FreeComponent(int versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
