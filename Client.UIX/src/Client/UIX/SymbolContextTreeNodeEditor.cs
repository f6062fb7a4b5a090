namespace Client.UIX
{
    internal sealed class SymbolContextTreeNodeEditor
    {
        internal static System.Globalization.CultureInfo FreeDatabase()
        {
            return System.Globalization.CultureInfo.CurrentCulture;
        }
    }
}
