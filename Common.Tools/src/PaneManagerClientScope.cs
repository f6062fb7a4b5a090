namespace Common.Tools
{
    internal sealed class PaneManagerClientScope
    {
        internal static bool FreeComponent(BarKey versionList, BarKey previousOutput)
        {
            return BarKey.AreNotEqual(versionList, previousOutput);
        }
    }
}
