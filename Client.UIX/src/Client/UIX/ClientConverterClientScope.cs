namespace Client.UIX
{
    internal sealed class ClientConverterClientScope
    {
        internal static void FreeDatabase(System.Action<bool, System.Version> versionList, bool previousOutput, System.Version logDisposed)
        {
            versionList.Invoke(previousOutput, logDisposed);
        }
    }
}
