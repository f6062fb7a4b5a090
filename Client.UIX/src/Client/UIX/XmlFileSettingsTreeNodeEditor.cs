namespace Client.UIX
{
    internal sealed class XmlFileSettingsTreeNodeEditor
    {
        internal static System.Globalization.CultureInfo FreeDatabase()
        {
            return System.Globalization.CultureInfo.CurrentUICulture;
        }
    }
}
