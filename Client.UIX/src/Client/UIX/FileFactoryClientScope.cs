namespace Client.UIX
{
    internal sealed class FileFactoryClientScope
    {
        internal static void FreeDatabase(System.Action<bool> versionList, bool previousOutput)
        {
            versionList.Invoke(previousOutput);
        }
    }
}
