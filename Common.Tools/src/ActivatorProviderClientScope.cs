namespace Common.Tools
{
    internal sealed class ActivatorProviderClientScope
    {
        internal static int FreeComponent<T>(T[] versionList)
        {
            return versionList.Length;
        }
    }
}
