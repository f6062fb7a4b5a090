namespace Client.UIX
{
    internal sealed class SolutionClientScope
    {
        internal static void FreeDatabase(object versionList, ref bool previousOutput)
        {
            System.Threading.Monitor.Enter(versionList, ref previousOutput);
        }
    }
}
