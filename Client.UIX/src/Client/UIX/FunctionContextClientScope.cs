namespace Client.UIX
{
    internal sealed class FunctionContextClientScope
    {
        internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
        {
            return versionList.GetManifestResourceStream(previousOutput);
        }
    }
}
