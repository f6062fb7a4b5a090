namespace Client.UIX
{
    internal sealed class PartitionStackTreeNodeEditor
    {
        internal static void FreeDatabase(System.Threading.Thread versionList, System.Threading.ApartmentState previousOutput)
        {
            versionList.SetApartmentState(previousOutput);
        }
    }
}
