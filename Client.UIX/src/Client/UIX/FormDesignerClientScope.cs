namespace Client.UIX
{
    internal sealed class FormDesignerClientScope
    {
        internal static long FreeDatabase(string versionList, System.Globalization.NumberStyles previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
