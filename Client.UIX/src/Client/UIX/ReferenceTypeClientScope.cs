namespace Client.UIX
{
    internal sealed class ReferenceTypeClientScope
    {
        internal static void FreeDatabase(System.ComponentModel.BackgroundWorker versionList, System.ComponentModel.DoWorkEventHandler previousOutput)
        {
            versionList.DoWork += previousOutput;
        }
    }
}
