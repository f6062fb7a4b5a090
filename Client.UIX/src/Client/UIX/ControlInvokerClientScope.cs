namespace Client.UIX
{
    internal sealed class ControlInvokerClientScope
    {
        internal static System.Diagnostics.ProcessStartInfo FreeDatabase(string versionList, string previousOutput)
        {
            return new System.Diagnostics.ProcessStartInfo(versionList, previousOutput);
        }
    }
}
