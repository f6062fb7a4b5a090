namespace Client.UIX
{
    internal sealed class StreamTokenTreeNodeEditor
    {
        internal static void FreeDatabase(System.Action<GarsaVik.Client.Infrastructure.Protobuf.ClientTopRatingInfoDTO> versionList, GarsaVik.Client.Infrastructure.Protobuf.ClientTopRatingInfoDTO previousOutput)
        {
            versionList.Invoke(previousOutput);
        }
    }
}
