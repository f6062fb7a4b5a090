namespace Client.UIX
{
    internal sealed class DeviceSettingsTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Media.Imaging.BitmapImage versionList)
        {
            versionList.EndInit();
        }
    }
}
