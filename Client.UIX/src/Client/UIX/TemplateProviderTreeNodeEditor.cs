namespace Client.UIX
{
    internal sealed class TemplateProviderTreeNodeEditor
    {
        internal static System.Windows.Media.ScaleTransform FreeDatabase(double versionList, double previousOutput)
        {
            return new System.Windows.Media.ScaleTransform(versionList, previousOutput);
        }
    }
}
