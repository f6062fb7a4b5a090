namespace Common.Tools
{
    internal sealed class DiskResolverClientScope
    {
        internal static bool FreeComponent(BarKey versionList, BarKey previousOutput)
        {
            return BarKey.AreEqual(versionList, previousOutput);
        }
    }
}
