namespace Client.UIX
{
    internal sealed class DomainSettingsTreeNodeEditor
    {
        internal static System.Windows.Controls.Grid FreeDatabase()
        {
            return new System.Windows.Controls.Grid();
        }
    }
}
