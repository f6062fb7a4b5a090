namespace Client.Contracts {
    internal sealed class BitmapScope {
        internal static System.Drawing.Rectangle FreeDatabase(System.Windows.Forms.Screen versionList)
        {
            return versionList.WorkingArea;
        }
    }
}
