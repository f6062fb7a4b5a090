namespace Client.UIX
{
    internal sealed class VectorTypeClientScope
    {
        internal static bool FreeDatabase(System.Type versionList, System.Type previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
