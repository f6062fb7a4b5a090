namespace Client.UIX
{
    internal sealed class MethodTableClientScope
    {
        internal static void FreeDatabase(object versionList)
        {
            System.Threading.Monitor.Exit(versionList);
        }
    }
}
