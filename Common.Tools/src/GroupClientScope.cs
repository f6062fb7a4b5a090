namespace Common.Tools
{
    internal sealed class GroupClientScope
    {
        internal static GarsaVik.Common.Contracts.Client.Errors.TradingErrorCode[] FreeComponent(int versionList)
        {
            return new GarsaVik.Common.Contracts.Client.Errors.TradingErrorCode[versionList];
        }

        internal static string StreamProcess(string versionList)
        {
            return System.Uri.EscapeDataString(versionList);
        }
    }
}
