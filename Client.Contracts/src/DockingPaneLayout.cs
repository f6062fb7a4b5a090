namespace Client.Contracts {
    internal sealed class DockingPaneLayout {
        internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
