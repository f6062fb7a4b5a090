namespace Client.DataLayer
{
    using System.IO;

    internal sealed class DeviceInvokerTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return Path.Combine(versionList, previousOutput);
        }
    }
}
